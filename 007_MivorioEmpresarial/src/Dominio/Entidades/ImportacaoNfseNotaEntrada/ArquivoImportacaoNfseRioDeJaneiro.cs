/*
 * Holds an NFS-e entry as plain auto-property overrides of the ArquivoImportacaoNfse members, with
 * no TipoCampoRegistro tags on any property. Beyond those overrides it has only a constructor and
 * an import filter.
 */
using System;

namespace Mivorio.Empresarial.Dominio.Entidades.ImportacaoNfseNotaEntrada
{
    public class ArquivoImportacaoNfseRioDeJaneiro : ArquivoImportacaoNfse
    {
        public override string BairroFornecedor { get; set; }

        public override string CepFornecedor { get; set; }

        public override string TipoCpfCnpj { get; set; }

        public override string CnpjFornecedor { get; set; }

        public override string ComplementoFornecedor { get; set; }

        public override DateTime DataEmissao { get; set; }

        public override DateTime DataCompetencia { get; set; }

        public override string EmailFornecedor { get; set; }

        public override string EnderecoFornecedor { get; set; }

        public override string NumeroFornecedor { get; set; }

        public override string InscricaoMunicipal { get; set; }

        public override string NomeFornecedor { get; set; }

        public override long NumeroDocumento { get; set; }

        public override string Observacao { get; set; }

        public override string Serie { get; set; }

        public override string Situacao { get; set; }

        public override string CodigoServicoArquivo { get; set; }

        public override DateTime DataEmissaoItem { get; set; }

        public override double ValorUnitario { get; set; }

        public override NfseImportacaoRetidos DadosRetidos { get; set; }

        #region Dados Ibs Cbs

        public override NfseImportacaoItemIbsCbs DadosIbsCbs { get; set; }

        #endregion

        /// <summary>
        /// Creates DadosIbsCbs and DadosRetidos so both are non-null from construction onward.
        /// </summary>
        public ArquivoImportacaoNfseRioDeJaneiro()
        {
            DadosIbsCbs = new NfseImportacaoItemIbsCbs();
            DadosRetidos = new NfseImportacaoRetidos();
        }

        /// <summary>
        /// Situacao is not consulted, unlike the Paulistana V3 type: every instance is accepted for
        /// import, whatever its status.
        /// </summary>
        public override bool IsImportarNfse()
        {
            return true;
        }
    }
}
