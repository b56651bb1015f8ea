/*
 * Defines the common shape of one NFS-e record read from an import file: supplier identification
 * and address, document number, series, status, dates, service code and value, plus the
 * withheld-tax and IBS/CBS objects. Each source format supplies a subclass, and callers work with
 * lists of this base type.
 */
using System;

namespace Mivorio.Empresarial.Dominio.Entidades.ImportacaoNfseNotaEntrada
{
    public abstract class ArquivoImportacaoNfse
    {
        #region Propriedades da Nfse - Prestador

        public abstract string BairroFornecedor { get; set; }
        public abstract string CepFornecedor  { get; set; }
        public abstract string TipoCpfCnpj { get; set; }
        public abstract string CnpjFornecedor { get; set; }
        public abstract string ComplementoFornecedor { get; set; }
        public abstract DateTime DataEmissao { get; set; }
        public abstract DateTime DataCompetencia { get; set; }
        public abstract string EmailFornecedor { get; set; }
        public abstract string EnderecoFornecedor { get; set; }
        public abstract string NumeroFornecedor { get; set; }
        public abstract string InscricaoMunicipal { get; set; }
        public abstract string NomeFornecedor { get; set; }
        
        public abstract long NumeroDocumento { get; set; }
        public abstract string Observacao { get; set; }
        public abstract string Serie { get; set; }
        public abstract string Situacao { get; set; }
       
        public abstract string CodigoServicoArquivo { get; set; }
        public abstract DateTime DataEmissaoItem { get; set; }
        public abstract double ValorUnitario { get; set; }

        public abstract NfseImportacaoRetidos DadosRetidos { get; set; }

        public abstract NfseImportacaoItemIbsCbs DadosIbsCbs { get; set; }

        /// <summary>
        /// Virtual rather than abstract, so a subclass may simply inherit it as a plain property;
        /// neither subclass here overrides it.
        /// </summary>
        public virtual string ChaveNfse { get; set; }

        #endregion Propriedades da Nfse - Prestador

        /// <summary>
        /// Each subclass decides whether a record it read should be imported.
        /// </summary>
        public abstract bool IsImportarNfse();
    }
}
