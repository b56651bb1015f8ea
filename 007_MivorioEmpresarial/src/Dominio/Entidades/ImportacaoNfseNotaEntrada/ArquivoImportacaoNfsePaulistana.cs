/*
 * Maps one fixed-width text line of the Paulistana NFS-e export onto the common import record.
 * Each property carries a TipoCampoRegistro attribute giving a start offset, a length and a
 * formatting rule. Tax amounts that the base class keeps in DadosRetidos are exposed as
 * pass-through properties so they can carry attributes of their own, which is why the constructor
 * creates DadosRetidos first. IsImportarNfse then filters records by their status character.
 */
using Mivorio.Empresarial.Dominio.Atributos;
using Mivorio.Empresarial.Enumerador;
using System;

namespace Mivorio.Empresarial.Dominio.Entidades.ImportacaoNfseNotaEntrada
{
    /// <summary>
    /// Describes the one character at offset 0 with value "2"; NumeroDocumento starts right after
    /// it at 2 - 1 = 1.
    /// </summary>
    [TipoRegistroArquivo(inicio: 0, tamanho: 1, valor: "2")]
    public class ArquivoImportacaoNfsePaulistana : ArquivoImportacaoNfse
    {
        #region Propriedades da Nfse - Prestador

        /// <summary>
        /// Every start is written as a one-based column minus one, giving a zero-based offset: 253
        /// - 1 = 252 here.
        /// </summary>
        [TipoCampoRegistro(inicio: 253 - 1, tamanho: 30, formatacao: FormatacaoCampoArquivo.removerEspacos)]
        public override string BairroFornecedor { get; set; }

        [TipoCampoRegistro(inicio: 335 - 1, tamanho: 8, formatacao: FormatacaoCampoArquivo.removerEspacos)]
        public override string CepFornecedor  { get; set; }
        
        /// <summary>
        /// Kept as is (formatacao nenhuma); the 14-character CnpjFornecedor field follows directly,
        /// since 69 + 1 = 70.
        /// </summary>
        [TipoCampoRegistro(inicio: 70 - 1, tamanho: 1, formatacao: FormatacaoCampoArquivo.nenhuma)]
        public override string TipoCpfCnpj { get; set; }

        [TipoCampoRegistro(inicio: 71-1, tamanho: 14, formatacao: FormatacaoCampoArquivo.removerEspacos)]
        public override string CnpjFornecedor { get; set; }

        [TipoCampoRegistro(inicio: 223 - 1, tamanho: 30, formatacao: FormatacaoCampoArquivo.removerEspacos)]
        public override string ComplementoFornecedor { get; set; }

        /// <summary>
        /// DataEmissao and DataEmissaoItem read the same eight characters at offset 53, written as
        /// yyyyMMdd.
        /// </summary>
        [TipoCampoRegistro(inicio: 54-1, tamanho: 8, formatacao: FormatacaoCampoArquivo.data, formatoOrigem: "yyyyMMdd", formatoDestino: "dd/MM/yyyy")]
        public override DateTime DataEmissao { get; set; }
        /// <summary>
        /// Has no TipoCampoRegistro attribute, so this layout assigns it no column.
        /// </summary>
        public override DateTime DataCompetencia { get; set; }
        
        [TipoCampoRegistro(inicio: 343 - 1, tamanho: 75, formatacao: FormatacaoCampoArquivo.removerEspacos)]
        public override string EmailFornecedor { get; set; }

        /// <summary>
        /// Endereco (162, 50 characters), Numero (212, 10), Complemento (222, 30) and Bairro (252,
        /// 30) sit back to back: 162 + 50 = 212, 212 + 10 = 222, 222 + 30 = 252.
        /// </summary>
        [TipoCampoRegistro(inicio: 163-1, tamanho: 50, formatacao: FormatacaoCampoArquivo.removerEspacos)]
        public override string EnderecoFornecedor { get; set; }

        [TipoCampoRegistro(inicio: 213 - 1, tamanho: 10, formatacao: FormatacaoCampoArquivo.removerEspacos)]
        public override string NumeroFornecedor { get; set; }

        [TipoCampoRegistro(inicio: 62 - 1, tamanho: 8, formatacao: FormatacaoCampoArquivo.removerEspacos)]
        public override string InscricaoMunicipal { get; set; }

        [TipoCampoRegistro(inicio: 85 - 1, tamanho: 75, formatacao: FormatacaoCampoArquivo.removerEspacos)]
        public override string NomeFornecedor { get; set; }

        [TipoCampoRegistro(inicio: 2-1, tamanho: 8, formatacao: FormatacaoCampoArquivo.removerEspacos)]
        public override long NumeroDocumento { get; set; }

        [TipoCampoRegistro(inicio: 1373 - 1, tamanho: 500, formatacao: FormatacaoCampoArquivo.removerEspacos)]
        public override string Observacao { get; set; }

        [TipoCampoRegistro(inicio: 37 - 1, tamanho: 5, formatacao: FormatacaoCampoArquivo.removerEspacos)]
        public override string Serie { get; set; }

        /// <summary>
        /// One character at offset 418, trimmed, which IsImportarNfse compares against "C" and "S".
        /// </summary>
        [TipoCampoRegistro(inicio: 419-1, tamanho: 1, formatacao: FormatacaoCampoArquivo.removerEspacos)]
        public override string Situacao { get; set; }

        /// <summary>
        /// ValorUnitario (447), ValorDeducoes (462), CodigoServicoArquivo (477, 5 characters),
        /// AliquotaISS (482, 4) and ValorISS (486) are contiguous: 447 + 15 = 462, 462 + 15 = 477,
        /// 477 + 5 = 482, 482 + 4 = 486.
        /// </summary>
        [TipoCampoRegistro(inicio: 448-1, tamanho: 15, formatacao: FormatacaoCampoArquivo.valor, formatoOrigem: "#0.00", casasDecimais: 2)]
        public override double ValorUnitario { get; set; }

        /// <summary>
        /// Not an override: the value read from the line is stored in DadosRetidos, and reading
        /// returns whatever that object holds, so replacing DadosRetidos afterwards drops it. The
        /// tax properties below work the same way.
        /// </summary>
        [TipoCampoRegistro(inicio: 463-1, tamanho: 15, formatacao: FormatacaoCampoArquivo.valor, formatoOrigem: "#0.00", casasDecimais: 2)]
        public double ValorDeducoes
        {
            get => DadosRetidos.ValorDeducoes;
            set => DadosRetidos.ValorDeducoes = value;
        }

        /// <summary>
        /// PIS (1036), COFINS (1051), INSS (1066), IRRF (1081) and CSLL (1096) are consecutive
        /// 15-character fields, each start being the previous one plus 15.
        /// </summary>
        [TipoCampoRegistro(inicio: 1067 - 1, tamanho: 15, formatacao: FormatacaoCampoArquivo.valor, formatoOrigem: "#0.00", casasDecimais: 2)]
        public double ValorInss
        {
            get => DadosRetidos.ValorInss;
            set => DadosRetidos.ValorInss = value;
        }

        [TipoCampoRegistro(inicio: 483 - 1, tamanho: 4, formatacao: FormatacaoCampoArquivo.valor, formatoOrigem: "#0.00", casasDecimais: 2)]
        public double AliquotaISS
        {
            get => DadosRetidos.AliquotaISS;
            set => DadosRetidos.AliquotaISS = value;
        }

        [TipoCampoRegistro(inicio: 487 - 1, tamanho: 15, formatacao: FormatacaoCampoArquivo.valor, formatoOrigem: "#0.00", casasDecimais: 2)]
        public double ValorISS
        {
            get => DadosRetidos.ValorISS;
            set => DadosRetidos.ValorISS = value;
        }

        [TipoCampoRegistro(inicio: 1082 - 1, tamanho: 15, formatacao: FormatacaoCampoArquivo.valor, formatoOrigem: "#0.00", casasDecimais: 2)]
        public double ValorIRRF
        {
            get => DadosRetidos.ValorIRRF;
            set => DadosRetidos.ValorIRRF = value;
        }

        [TipoCampoRegistro(inicio: 1037 - 1, tamanho: 15, formatacao: FormatacaoCampoArquivo.valor, formatoOrigem: "#0.00", casasDecimais: 2)]
        public double ValorPIS
        {
            get => DadosRetidos.ValorPIS;
            set => DadosRetidos.ValorPIS = value;
        }

        [TipoCampoRegistro(inicio: 1052 - 1, tamanho: 15, formatacao: FormatacaoCampoArquivo.valor, formatoOrigem: "#0.00", casasDecimais: 2)]
        public double ValorCOFINS
        {
            get => DadosRetidos.ValorCOFINS;
            set => DadosRetidos.ValorCOFINS = value;
        }

        [TipoCampoRegistro(inicio: 1097 - 1, tamanho: 15, formatacao: FormatacaoCampoArquivo.valor, formatoOrigem: "#0.00", casasDecimais: 2)]
        public double ValorCSLL
        {
            get => DadosRetidos.ValorCSLL;
            set => DadosRetidos.ValorCSLL = value;
        }

        /// <summary>
        /// Keeps the raw single character as text; nothing here turns it into a flag.
        /// </summary>
        [TipoCampoRegistro(inicio: 517 - 1, tamanho: 1, formatacao: FormatacaoCampoArquivo.removerEspacos)]
        public string ISSRetido
        {
            get => DadosRetidos.ISSRetido;
            set => DadosRetidos.ISSRetido = value;
        }

        [TipoCampoRegistro(inicio: 478 - 1, tamanho: 5, formatacao: FormatacaoCampoArquivo.removerEspacos)]
        public override string CodigoServicoArquivo { get; set; }

        [TipoCampoRegistro(inicio: 54 - 1, tamanho: 8, formatacao: FormatacaoCampoArquivo.data, formatoOrigem: "yyyyMMdd", formatoDestino: "dd/MM/yyyy")]
        public override DateTime DataEmissaoItem { get; set; }
        #endregion Propriedades da Nfse - Prestador

        public override NfseImportacaoItemIbsCbs DadosIbsCbs { get; set; }
        public override NfseImportacaoRetidos DadosRetidos { get; set; }
        #region Construtores

        /// <summary>
        /// DadosRetidos must exist before any pass-through setter runs; otherwise setting
        /// ValorDeducoes or the other forwarded amounts throws NullReferenceException.
        /// </summary>
        public ArquivoImportacaoNfsePaulistana()
        {
            DadosIbsCbs = new NfseImportacaoItemIbsCbs();
            DadosRetidos = new NfseImportacaoRetidos();
        }

        #endregion Construtores

        #region Métodos

        /// <summary>
        /// Exact, case-sensitive match: Situacao "C" or "S" rejects the record, while anything
        /// else, including null, empty or "c", accepts it.
        /// </summary>
        public override bool IsImportarNfse()
        {
            if (this.Situacao == "C" || this.Situacao == "S")
            {
                return false;
            }

            return true;
        }

        #endregion Métodos
    }
}
