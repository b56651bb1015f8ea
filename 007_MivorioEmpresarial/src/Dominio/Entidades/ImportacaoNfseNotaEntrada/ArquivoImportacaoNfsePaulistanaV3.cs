/*
 * Describes one entry of an NFS-e import file as a flat set of properties, each tagged with
 * TipoCampoRegistro metadata naming a formatting mode: spaces removed, none, a date with two
 * patterns, or a value with the "#0.00" pattern and 2. It extends ArquivoImportacaoNfse. The
 * overridden members are the ones code written against the base type reads, while the rest, such
 * as the taker, intermediary and guide fields, are reachable only through this type. The
 * retained-tax properties hold no data of their own and forward to the DadosRetidos object the
 * constructor creates. IsImportarNfse filters entries by Situacao.
 */
using Mivorio.Empresarial.Dominio.Atributos;
using Mivorio.Empresarial.Enumerador;
using System;

namespace Mivorio.Empresarial.Dominio.Entidades.ImportacaoNfseNotaEntrada
{
    /// <summary>
    /// The class-level TipoRegistroArquivo tag carries 0, 1 and "2"; every TipoCampoRegistro tag
    /// below also has 0 as its first argument.
    /// </summary>
    [TipoRegistroArquivo(0, 1, "2")]
    public class ArquivoImportacaoNfsePaulistanaV3 : ArquivoImportacaoNfse
    {
        /// <summary>
        /// Numeric fields like this are int, so they hold at most 2,147,483,647, while
        /// NumeroDocumento below is a long.
        /// </summary>
        [TipoCampoRegistro(0, 10, FormatacaoCampoArquivo.removerEspacos)]
        public int TipoRegistro { get; set; }

        [TipoCampoRegistro(0, 10, FormatacaoCampoArquivo.removerEspacos)]
        public int NumeroNFTS { get; set; }

        /// <summary>
        /// Every date field in this type carries the same pair of patterns, "yyyyMMdd" then
        /// "dd/MM/yyyy"; as DateTime values, unset dates stay DateTime.MinValue rather than null.
        /// </summary>
        [TipoCampoRegistro(0, 10, FormatacaoCampoArquivo.data, "yyyyMMdd", "dd/MM/yyyy")]
        public override DateTime DataEmissao { get; set; }

        /// <summary>
        /// Apart from the DadosIbsCbs and DadosRetidos objects, this is the only override here
        /// without a TipoCampoRegistro tag, so it keeps DateTime.MinValue unless something assigns
        /// it.
        /// </summary>
        public override DateTime DataCompetencia { get; set; }

        [TipoCampoRegistro(0, 10, FormatacaoCampoArquivo.removerEspacos)]
        public int TipoDocumento { get; set; }

        [TipoCampoRegistro(0, 10, FormatacaoCampoArquivo.removerEspacos)]
        public override string Serie { get; set; }

        [TipoCampoRegistro(0, 10, FormatacaoCampoArquivo.removerEspacos)]
        public override long NumeroDocumento { get; set; }

        [TipoCampoRegistro(0, 10, FormatacaoCampoArquivo.data, "yyyyMMdd", "dd/MM/yyyy")]
        public override DateTime DataEmissaoItem { get; set; }

        [TipoCampoRegistro(0, 20, FormatacaoCampoArquivo.removerEspacos)]
        public string InscricaoMunicipalTomador { get; set; }

        /// <summary>
        /// The taker's CPF/CNPJ kind uses nenhuma while the number beside it uses removerEspacos;
        /// the supplier and intermediary pairs below are tagged the same way.
        /// </summary>
        [TipoCampoRegistro(0, 1, FormatacaoCampoArquivo.nenhuma)]
        public string TipoCpfCnpjTomador { get; set; }

        [TipoCampoRegistro(0, 20, FormatacaoCampoArquivo.removerEspacos)]
        public string CnpjTomador { get; set; }

        [TipoCampoRegistro(0, 75, FormatacaoCampoArquivo.removerEspacos)]
        public string NomeTomador { get; set; }

        [TipoCampoRegistro(0, 3, FormatacaoCampoArquivo.removerEspacos)]
        public string TipoEnderecoTomador { get; set; }

        [TipoCampoRegistro(0, 50, FormatacaoCampoArquivo.removerEspacos)]
        public string EnderecoTomador { get; set; }

        [TipoCampoRegistro(0, 10, FormatacaoCampoArquivo.removerEspacos)]
        public string NumeroTomador { get; set; }

        [TipoCampoRegistro(0, 30, FormatacaoCampoArquivo.removerEspacos)]
        public string ComplementoTomador { get; set; }

        [TipoCampoRegistro(0, 30, FormatacaoCampoArquivo.removerEspacos)]
        public string BairroTomador { get; set; }

        [TipoCampoRegistro(0, 30, FormatacaoCampoArquivo.removerEspacos)]
        public string CidadeTomador { get; set; }

        [TipoCampoRegistro(0, 2, FormatacaoCampoArquivo.removerEspacos)]
        public string UFTomador { get; set; }

        [TipoCampoRegistro(0, 8, FormatacaoCampoArquivo.removerEspacos)]
        public string CepTomador { get; set; }

        [TipoCampoRegistro(0, 75, FormatacaoCampoArquivo.removerEspacos)]
        public string EmailTomador { get; set; }

        [TipoCampoRegistro(0, 10, FormatacaoCampoArquivo.removerEspacos)]
        public int RegimeTributacao { get; set; }

        /// <summary>
        /// Money fields carry "#0.00" with 2 and are stored as double, so an amount such as 0.10 is
        /// a binary approximation; round before comparing or adding up totals.
        /// </summary>
        [TipoCampoRegistro(0, 15, FormatacaoCampoArquivo.valor, "#0.00", 2)]
        public double TributacaoServico { get; set; }

        [TipoCampoRegistro(0, 10, FormatacaoCampoArquivo.data, "yyyyMMdd", "dd/MM/yyyy")]
        public DateTime DataCancelamento { get; set; }

        [TipoCampoRegistro(0, 75, FormatacaoCampoArquivo.removerEspacos)]
        public string NumeroGuia { get; set; }

        [TipoCampoRegistro(0, 10, FormatacaoCampoArquivo.data, "yyyyMMdd", "dd/MM/yyyy")]
        public DateTime DataQuitacaoGuiaVinculada { get; set; }

        [TipoCampoRegistro(0, 15, FormatacaoCampoArquivo.valor, "#0.00", 2)]
        public override double ValorUnitario { get; set; }

        /// <summary>
        /// This and the other forwarding properties (AliquotaISS, ValorISS, ISSRetido, ValorInss,
        /// ValorIRRF, ValorPIS, ValorCOFINS, ValorCSLL) read and write DadosRetidos. They throw
        /// NullReferenceException if it is set to null, and replacing it changes all nine values at
        /// once.
        /// </summary>
        [TipoCampoRegistro(0, 15, FormatacaoCampoArquivo.valor, "#0.00", 2)]
        public double ValorDeducoes { get => DadosRetidos.ValorDeducoes; set => DadosRetidos.ValorDeducoes = value; }

        [TipoCampoRegistro(0, 5, FormatacaoCampoArquivo.removerEspacos)]
        public override string CodigoServicoArquivo { get; set; }

        [TipoCampoRegistro(0, 5, FormatacaoCampoArquivo.removerEspacos)]
        public string CodigoSubItem { get; set; }

        /// <summary>
        /// AliquotaISS and ISSRecolhidoPorGuia are the only value fields with 4 as the second
        /// argument; every other amount uses 15.
        /// </summary>
        [TipoCampoRegistro(0, 4, FormatacaoCampoArquivo.valor, "#0.00", 2)]
        public double AliquotaISS { get => DadosRetidos.AliquotaISS; set => DadosRetidos.AliquotaISS = value; }

        [TipoCampoRegistro(0, 15, FormatacaoCampoArquivo.valor, "#0.00", 2)]
        public double ValorISS { get => DadosRetidos.ValorISS; set => DadosRetidos.ValorISS = value; }

        [TipoCampoRegistro(0, 1, FormatacaoCampoArquivo.removerEspacos)]
        public string ISSRetido { get => DadosRetidos.ISSRetido; set => DadosRetidos.ISSRetido = value; }

        /// <summary>
        /// Supplier block: these overrides feed the base-type provider members, while TipoEndereco,
        /// CidadeFornecedor and UFFornecedor exist only on this type.
        /// </summary>
        [TipoCampoRegistro(0, 1, FormatacaoCampoArquivo.nenhuma)]
        public override string TipoCpfCnpj { get; set; }

        [TipoCampoRegistro(0, 20, FormatacaoCampoArquivo.removerEspacos)]
        public override string CnpjFornecedor { get; set; }

        [TipoCampoRegistro(0, 8, FormatacaoCampoArquivo.removerEspacos)]
        public override string InscricaoMunicipal { get; set; }

        [TipoCampoRegistro(0, 75, FormatacaoCampoArquivo.removerEspacos)]
        public override string NomeFornecedor { get; set; }

        [TipoCampoRegistro(0, 3, FormatacaoCampoArquivo.removerEspacos)]
        public string TipoEndereco { get; set; }

        [TipoCampoRegistro(0, 50, FormatacaoCampoArquivo.removerEspacos)]
        public override string EnderecoFornecedor { get; set; }

        [TipoCampoRegistro(0, 10, FormatacaoCampoArquivo.removerEspacos)]
        public override string NumeroFornecedor { get; set; }

        [TipoCampoRegistro(0, 30, FormatacaoCampoArquivo.removerEspacos)]
        public override string ComplementoFornecedor { get; set; }

        [TipoCampoRegistro(0, 30, FormatacaoCampoArquivo.removerEspacos)]
        public override string BairroFornecedor { get; set; }

        [TipoCampoRegistro(0, 100, FormatacaoCampoArquivo.removerEspacos)]
        public string CidadeFornecedor { get; set; }

        [TipoCampoRegistro(0, 2, FormatacaoCampoArquivo.removerEspacos)]
        public string UFFornecedor { get; set; }

        [TipoCampoRegistro(0, 8, FormatacaoCampoArquivo.removerEspacos)]
        public override string CepFornecedor { get; set; }

        [TipoCampoRegistro(0, 75, FormatacaoCampoArquivo.removerEspacos)]
        public override string EmailFornecedor { get; set; }

        [TipoCampoRegistro(0, 100, FormatacaoCampoArquivo.removerEspacos)]
        public string TipoNFTS { get; set; }

        [TipoCampoRegistro(0, 10, FormatacaoCampoArquivo.data, "yyyyMMdd", "dd/MM/yyyy")]
        public DateTime DataPagamento { get; set; }

        /// <summary>
        /// Despite the name, this is tagged exactly like the date-only fields, with the same two
        /// patterns.
        /// </summary>
        [TipoCampoRegistro(0, 10, FormatacaoCampoArquivo.data, "yyyyMMdd", "dd/MM/yyyy")]
        public DateTime DataHoraEmissao { get; set; }

        [TipoCampoRegistro(0, 10, FormatacaoCampoArquivo.removerEspacos)]
        public int NumeroNFTSSubstituta { get; set; }

        [TipoCampoRegistro(0, 4, FormatacaoCampoArquivo.valor, "#0.00", 2)]
        public double ISSRecolhidoPorGuia { get; set; }

        [TipoCampoRegistro(0, 1, FormatacaoCampoArquivo.nenhuma)]
        public string TipoCpfCnpjIntermediario { get; set; }

        [TipoCampoRegistro(0, 20, FormatacaoCampoArquivo.removerEspacos)]
        public string CnpjFornecedorIntermediário { get; set; }

        [TipoCampoRegistro(0, 8, FormatacaoCampoArquivo.removerEspacos)]
        public string InscricaoMunicipalIntermediário { get; set; }

        [TipoCampoRegistro(0, 75, FormatacaoCampoArquivo.removerEspacos)]
        public string NomeIntermediario { get; set; }

        [TipoCampoRegistro(0, 15, FormatacaoCampoArquivo.valor, "#0.00", 2)]
        public double RepassePlanoSaude { get; set; }

        [TipoCampoRegistro(0, 12, FormatacaoCampoArquivo.removerEspacos)]
        public string MatriculaObra { get; set; }

        [TipoCampoRegistro(0, 200, FormatacaoCampoArquivo.removerEspacos)]
        public string CampoReservado { get; set; }

        [TipoCampoRegistro(0, 100, FormatacaoCampoArquivo.removerEspacos)]
        public override string Observacao { get; set; }

        [TipoCampoRegistro(0, 1, FormatacaoCampoArquivo.removerEspacos)]
        public override string Situacao { get; set; }

        [TipoCampoRegistro(0, 15, FormatacaoCampoArquivo.valor, "#0.00", 2)]
        public double ValorInss { get => DadosRetidos.ValorInss; set => DadosRetidos.ValorInss = value; }

        [TipoCampoRegistro(0, 15, FormatacaoCampoArquivo.valor, "#0.00", 2)]
        public double ValorIRRF { get => DadosRetidos.ValorIRRF; set => DadosRetidos.ValorIRRF = value; }

        [TipoCampoRegistro(0, 15, FormatacaoCampoArquivo.valor, "#0.00", 2)]
        public double ValorPIS { get => DadosRetidos.ValorPIS; set => DadosRetidos.ValorPIS = value; }

        [TipoCampoRegistro(0, 15, FormatacaoCampoArquivo.valor, "#0.00", 2)]
        public double ValorCOFINS { get => DadosRetidos.ValorCOFINS; set => DadosRetidos.ValorCOFINS = value; }

        [TipoCampoRegistro(0, 15, FormatacaoCampoArquivo.valor, "#0.00", 2)]
        public double ValorCSLL { get => DadosRetidos.ValorCSLL; set => DadosRetidos.ValorCSLL = value; }

        #region Dados Ibs Cbs

        public override NfseImportacaoItemIbsCbs DadosIbsCbs { get; set; }

        #endregion Dados Ibs Cbs

        #region Retidos da NFSE

        /// <summary>
        /// Backing object for the nine forwarding tax properties above; it must be non-null before
        /// any of them is read or written.
        /// </summary>
        public override NfseImportacaoRetidos DadosRetidos { get; set; }

        #endregion Retidos da NFSE

        /// <summary>
        /// Creating both sub-objects here lets the forwarding properties be set straight after
        /// construction.
        /// </summary>
        public ArquivoImportacaoNfsePaulistanaV3()
        {
            DadosIbsCbs = new NfseImportacaoItemIbsCbs();
            DadosRetidos = new NfseImportacaoRetidos();
        }

        public override bool IsImportarNfse()
        {
            // Returns false only when Situacao is exactly "C" or "S". The string comparison is
            // ordinal and case-sensitive, so "c", " C", null or empty all give true.
            return Situacao != "C" && Situacao != "S";
        }
    }
}
