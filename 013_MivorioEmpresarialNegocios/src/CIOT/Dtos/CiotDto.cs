/*
 * Carries a full CIOT record: the parties, the route, the cargo, the freight, the protocol and the
 * XML sent and returned. CiotMap maps it to and from the Ciot table type. Its table-to-DTO map
 * ignores the two user names, the two RAIS municipality codes and the three CNPJ/CPF texts.
 */
using Mivorio.Empresarial.Utilitarios.Enums.Faturamento;
using System;

namespace Mivorio.Empresarial.Negocios.CIOT.Dtos
{
    public class CiotDto
    {
        public int? Codigo { get; set; }
        public int CodigoFilial { get; set; }
        /// <summary>
        /// The status type comes from the Faturamento enums, not the CIOT ones.
        /// </summary>
        public EStatusLancamento CodigoStatus { get; set; }
        public int? CodigoSerie { get; set; }
        public string CodigoOperacaoTransporte { get; set; }
        public int CodigoTipoOperacao { get; set; }
        public int? CodigoContratado { get; set; }
        /// <summary>
        /// The table-to-DTO map ignores this text while it maps CodigoContratado, so a mapped DTO
        /// can hold a code with no document text. The contratante and destinatario pairs work the
        /// same way.
        /// </summary>
        public string DescricaoCnpjCpfContratado { get; set; }
        public string DescricaoRntrcContratado { get; set; }
        public int? CodigoContratante { get; set; }
        public string DescricaoCnpjCpfContratante { get; set; }
        public string DescricaoRntrcContratante { get; set; }
        public int? CodigoDestinatario { get; set; }
        public string DescricaoCnpjCpfDestinatario { get; set; }
        /// <summary>
        /// The contingency flag is paired with the justification text on the next line.
        /// </summary>
        public bool BoolContingencia { get; set; }
        public string DescricaoJustificativaContingencia { get; set; }
        /// <summary>
        /// These three dates are not nullable, so an unset value is DateTime.MinValue rather than
        /// null.
        /// </summary>
        public DateTime DataDeclaracao { get; set; }
        public DateTime DataInicioViagem { get; set; }
        public DateTime DataFimViagem { get; set; }
        public int NumeroTipoLocalizacao { get; set; }
        public int? CodigoMunicipioOrigem { get; set; }
        /// <summary>
        /// Both RAIS codes are ignored in the table-to-DTO map, so only code outside that map can
        /// fill them.
        /// </summary>
        public int? CodigoRaisMunicipioOrigem { get; set; }
        public int? CodigoMunicipioDestino { get; set; }
        public int? CodigoRaisMunicipioDestino { get; set; }
        public string DescricaoCepOrigem { get; set; }
        public string DescricaoCepDestino { get; set; }
        public string DescricaoLatOrigem { get; set; }
        public string DescricaoLongOrigem { get; set; }
        public string DescricaoLatDestino { get; set; }
        public string DescricaoLongDestino { get; set; }
        /// <summary>
        /// Distance, weight and freight are decimal so amounts keep exact fractional digits.
        /// </summary>
        public decimal ValorDistanciaPercorrida { get; set; }
        public int? CodigoCme { get; set; }
        public decimal ValorPesoCarga { get; set; }
        public int CodigoTipoCarga { get; set; }
        public bool BoolAltoDesempenho { get; set; }
        public bool BoolRetornoVazio { get; set; }
        public bool BoolComposicaoVeicular { get; set; }
        public decimal ValorFrete { get; set; }
        public int? NumeroQuantidadeViagens { get; set; }
        public string CodigoProtocolo { get; set; }
        /// <summary>
        /// The raw bytes of the outgoing and returned XML travel in the DTO together with the rest
        /// of the record.
        /// </summary>
        public byte[] ImagemXmlEnvio {  get; set; }
        public byte[] ImagemXmlRetorno { get; set; }
        /// <summary>
        /// The cancellation and closing fields are nullable, so null means the event has not been
        /// recorded.
        /// </summary>
        public DateTime? DataCancelamento { get; set; }
        public string DescricaoJustificativaCancelamento { get; set; }
        public DateTime? DataEncerramento { get; set; }
        public int CodigoUsuario { get; set; }
        public string NomeUsuario { get; set; }
        public int CodigoUsuarioAtualizou { get; set; }
        public string NomeUsuarioAtualizou { get; set; }
        public DateTime? DataCadastro { get; set; }
        public DateTime? DataAtualizacao { get; set; }
    }
}
