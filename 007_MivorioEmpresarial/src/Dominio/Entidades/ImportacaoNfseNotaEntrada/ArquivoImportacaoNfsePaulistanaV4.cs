/*
 * Describes one record of the Paulistana V4 layout, where each property carries a
 * TipoCampoRegistro attribute giving a formatting mode and its arguments, and the class carries a
 * TipoRegistroArquivo attribute. Supplier fields override the base members, while taker,
 * intermediary and layout-only fields exist only on this type. The withheld-tax fields store
 * nothing themselves and forward to the DadosRetidos object built in the constructor, so the flat
 * record and the retention group always hold the same values. IsImportarNfse then rejects records
 * whose Situacao is "C" or "S".
 */
using Mivorio.Empresarial.Dominio.Atributos;
using Mivorio.Empresarial.Enumerador;
using System;

namespace Mivorio.Empresarial.Dominio.Entidades.ImportacaoNfseNotaEntrada
{
    [TipoRegistroArquivo(0, 1, "2")]
    public class ArquivoImportacaoNfsePaulistanaV4 : ArquivoImportacaoNfse
    {
        /// <summary>
        /// Every TipoCampoRegistro in this class passes 0 as its first argument; only the second
        /// argument and the formatting arguments differ from field to field.
        /// </summary>
        [TipoCampoRegistro(0, 10, FormatacaoCampoArquivo.removerEspacos)]
        public Int32 TipoRegistro { get; set; }

        [TipoCampoRegistro(0, 10, FormatacaoCampoArquivo.removerEspacos)]
        public Int32 NumeroNFTS { get; set; }

        /// <summary>
        /// Dates use FormatacaoCampoArquivo.data with the pair "yyyyMMdd" and "dd/MM/yyyy", and the
        /// same pair is repeated on every annotated DateTime field in this class.
        /// </summary>
        [TipoCampoRegistro(0, 10, FormatacaoCampoArquivo.data, "yyyyMMdd", "dd/MM/yyyy")]
        public override DateTime DataEmissao { get; set; }

        /// <summary>
        /// DataCompetencia has no attribute, so it is not one of the annotated fields and stays
        /// default(DateTime), that is DateTime.MinValue, unless other code assigns it.
        /// </summary>
        public override DateTime DataCompetencia { get; set; }

        [TipoCampoRegistro(0, 10, FormatacaoCampoArquivo.removerEspacos)]
        public Int32 TipoDocumento { get; set; }

        [TipoCampoRegistro(0, 10, FormatacaoCampoArquivo.removerEspacos)]
        public override string Serie { get; set; }

        [TipoCampoRegistro(0, 10, FormatacaoCampoArquivo.removerEspacos)]
        public override long NumeroDocumento { get; set; }

        [TipoCampoRegistro(0, 10, FormatacaoCampoArquivo.data, "yyyyMMdd", "dd/MM/yyyy")]
        public override DateTime DataEmissaoItem { get; set; }

        /// <summary>
        /// The Tomador fields are not overrides, so they are reached only through this concrete
        /// type; code holding the base type sees the supplier values declared further down.
        /// </summary>
        [TipoCampoRegistro(0, 20, FormatacaoCampoArquivo.removerEspacos)]
        public string InscricaoMunicipalTomador { get; set; }

        /// <summary>
        /// The three single-character TipoCpfCnpj fields, for taker, supplier and intermediary, use
        /// FormatacaoCampoArquivo.nenhuma instead of the removerEspacos used by their neighbours.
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
        public Int32 RegimeTributacao { get; set; }

        /// <summary>
        /// Money fields use FormatacaoCampoArquivo.valor with "#0.00" and 2 as extra arguments and
        /// are stored as double.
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
        /// This property and AliquotaISS, ValorISS, ISSRetido, ValorInss, ValorIRRF, ValorPIS,
        /// ValorCOFINS and ValorCSLL have no storage of their own and read and write DadosRetidos
        /// directly. A value set here is therefore exactly what DadosRetidos exposes, and if
        /// DadosRetidos has been set to null, each of them throws NullReferenceException.
        /// </summary>
        [TipoCampoRegistro(0, 15, FormatacaoCampoArquivo.valor, "#0.00", 2)]
        public double ValorDeducoes { get => DadosRetidos.ValorDeducoes; set => DadosRetidos.ValorDeducoes = value; }

        [TipoCampoRegistro(0, 5, FormatacaoCampoArquivo.removerEspacos)]
        public override string CodigoServicoArquivo { get; set; }

        [TipoCampoRegistro(0, 5, FormatacaoCampoArquivo.removerEspacos)]
        public string CodigoSubItem { get; set; }

        /// <summary>
        /// AliquotaISS has 4 as its second argument, narrower than the 15 of the money fields,
        /// while keeping the same valor format; ISSRecolhidoPorGuia below is declared the same way.
        /// </summary>
        [TipoCampoRegistro(0, 4, FormatacaoCampoArquivo.valor, "#0.00", 2)]
        public double AliquotaISS { get => DadosRetidos.AliquotaISS; set => DadosRetidos.AliquotaISS = value; }

        [TipoCampoRegistro(0, 15, FormatacaoCampoArquivo.valor, "#0.00", 2)]
        public double ValorISS { get => DadosRetidos.ValorISS; set => DadosRetidos.ValorISS = value; }

        /// <summary>
        /// ISSRetido forwards a string rather than a number, and it is the only forwarding field
        /// that uses removerEspacos instead of valor.
        /// </summary>
        [TipoCampoRegistro(0, 1, FormatacaoCampoArquivo.removerEspacos)]
        public string ISSRetido { get => DadosRetidos.ISSRetido; set => DadosRetidos.ISSRetido = value; }

        [TipoCampoRegistro(0, 1, FormatacaoCampoArquivo.nenhuma)]
        public override string TipoCpfCnpj { get; set; }

        [TipoCampoRegistro(0, 20, FormatacaoCampoArquivo.removerEspacos)]
        public override string CnpjFornecedor { get; set; }

        /// <summary>
        /// The supplier's InscricaoMunicipal has 8 as its second argument, whereas the taker's
        /// InscricaoMunicipalTomador uses 20.
        /// </summary>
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

        [TipoCampoRegistro(0, 10, FormatacaoCampoArquivo.data, "yyyyMMdd", "dd/MM/yyyy")]
        public DateTime DataHoraEmissao { get; set; }

        [TipoCampoRegistro(0, 10, FormatacaoCampoArquivo.removerEspacos)]
        public Int32 NumeroNFTSSubstituta { get; set; }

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

        /// <summary>
        /// IsImportarNfse reads Situacao and compares it exactly against "C" and "S".
        /// </summary>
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

        /// <summary>
        /// No annotated field forwards into DadosIbsCbs, so in this class it keeps the all-default
        /// instance from the constructor unless replaced.
        /// </summary>
        public override NfseImportacaoItemIbsCbs DadosIbsCbs { get; set; }

        /// <summary>
        /// It is declared after the forwarding properties, but that order does not matter, because
        /// the constructor assigns it before any property setter can run on a new instance,
        /// including setters in an object initializer.
        /// </summary>
        public override NfseImportacaoRetidos DadosRetidos { get; set; }

        /// <summary>
        /// Creating DadosRetidos here is what lets the forwarding properties be assigned right
        /// after construction; without it, the first such assignment would throw.
        /// </summary>
        public ArquivoImportacaoNfsePaulistanaV4()
        {
            DadosIbsCbs = new NfseImportacaoItemIbsCbs();
            DadosRetidos = new NfseImportacaoRetidos();
        }

        /// <summary>
        /// Uses ordinal, case-sensitive string equality. "C" or "S" gives false, while "N", a
        /// lowercase "c" or null give true, because none of them equals either literal.
        /// </summary>
        public override bool IsImportarNfse()
        {
            return !(Situacao == "C") && !(Situacao == "S");
        }
    }
}
