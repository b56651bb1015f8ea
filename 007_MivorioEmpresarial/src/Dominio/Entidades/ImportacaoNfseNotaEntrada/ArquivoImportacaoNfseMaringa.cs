/*
 * Holds one NFS-e built by the Maringa XML reader. It carries no file-layout attributes: the
 * reader sets each property while walking XML nodes, and a property keeps its default when the
 * matching node is absent. ChaveNfse is inherited unchanged from the base class.
 */
using Mivorio.Empresarial.Dominio.Atributos;
using Mivorio.Empresarial.Enumerador;
using System;

namespace Mivorio.Empresarial.Dominio.Entidades.ImportacaoNfseNotaEntrada
{
    public class ArquivoImportacaoNfseMaringa : ArquivoImportacaoNfse
    {
        #region Propriedades da Nfse - Prestador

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
        public override NfseImportacaoItemIbsCbs DadosIbsCbs { get; set; }

        #endregion Propriedades da Nfse - Prestador

        #region Construtores

        /// <summary>
        /// Both nested objects are created up front because the reader writes tax amounts straight
        /// into DadosRetidos and would hit a null reference otherwise.
        /// </summary>
        public ArquivoImportacaoNfseMaringa()
        {
            DadosIbsCbs = new NfseImportacaoItemIbsCbs();
            DadosRetidos = new NfseImportacaoRetidos();
        }

        #endregion Construtores

        #region Métodos

        /// <summary>
        /// Every record from this source is accepted; unlike the Paulistana layout, no status value
        /// excludes it.
        /// </summary>
        public override bool IsImportarNfse()
        {
            return true;
        }

        #endregion Métodos
    }
}
