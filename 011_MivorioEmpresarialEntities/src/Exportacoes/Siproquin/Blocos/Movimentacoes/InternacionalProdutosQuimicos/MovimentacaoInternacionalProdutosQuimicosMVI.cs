/*
 * Maps the MVI header line of a fixed-width export and holds its related records. Text, numeric
 * and date fields are written in Indice order, each with its own attribute type and padding. The
 * four Codigo properties and the six record properties at the end have no layout attribute, so
 * they stay out of this line. They hang the TRA, TRI, AMZ, TER, ADQ and NF records off this
 * movement, so a caller can reach them from one object.
 */
using Mivorio.GeradorArquivoTexto;

namespace Mivorio.Empresarial.Entities.Exportacoes.Siproquin.Blocos.Movimentacoes.InternacionalProdutosQuimicos
{
    public class MovimentacaoInternacionalProdutosQuimicosMVI : ConteudoLinha
    {
        public MovimentacaoInternacionalProdutosQuimicosMVI()
            : base("", false, false)
        { }

        [ValorTexto(Indice = 1, PosicaoInicial = 1, PosicaoFinal = 4, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Tipo { get; } = "MVI";

        /// <summary>
        /// These integer codes are kept on the object without a layout attribute, so they are not
        /// written in the MVI line.
        /// </summary>
        public int CodigoTransportador { get; set; }

        public int CodigoLancamento { get; set; }

        public int CodigoArmazenamento { get; set; }

        public int CodigoEnderecoEntrega { get; set; }

        [ValorTexto(Indice = 2, PosicaoInicial = 4, PosicaoFinal = 5, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Operacao { get; set; }

        /// <summary>
        /// Being an int with ValorNumerico and left zero padding, a value of 5 fills positions 5 to
        /// 8 as leading zeros followed by 5.
        /// </summary>
        [ValorNumerico(Indice = 3, PosicaoInicial = 5, PosicaoFinal = 8, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int IdPaisAdquirente { get; set; }

        [ValorTexto(Indice = 4, PosicaoInicial = 8, PosicaoFinal = 77, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string RazaoSocial { get; set; }

        [ValorTexto(Indice = 5, PosicaoInicial = 77, PosicaoFinal = 89, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string NumeroLI { get; set; }

        /// <summary>
        /// The date fields each span ten positions and declare no CaracterPad, leaving the format
        /// to ValorData.
        /// </summary>
        [ValorData(Indice = 6, PosicaoInicial = 89, PosicaoFinal = 99, LadoPad = LadoPad.Direita)]
        public System.DateTime DataRestricaoEmbarque { get; set; }

        [ValorData(Indice = 7, PosicaoInicial = 99, PosicaoFinal = 109, LadoPad = LadoPad.Direita)]
        public System.DateTime DataConhecimentoEmbarque { get; set; }

        [ValorTexto(Indice = 8, PosicaoInicial = 109, PosicaoFinal = 124, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string NumeroDUE { get; set; }

        [ValorData(Indice = 9, PosicaoInicial = 124, PosicaoFinal = 134, LadoPad = LadoPad.Direita)]
        public System.DateTime DataDUE { get; set; }

        [ValorTexto(Indice = 10, PosicaoInicial = 134, PosicaoFinal = 145, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public long NumeroDI { get; set; }

        [ValorData(Indice = 11, PosicaoInicial = 146, PosicaoFinal = 156, LadoPad = LadoPad.Direita)]
        public System.DateTime DataDI { get; set; }

        [ValorTexto(Indice = 12, PosicaoInicial = 156, PosicaoFinal = 157, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string ResponsavelArmazenagem { get; set; }

        [ValorTexto(Indice = 13, PosicaoInicial = 157, PosicaoFinal = 158, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string ResponsavelTransporte { get; set; }

        [ValorTexto(Indice = 14, PosicaoInicial = 158, PosicaoFinal = 159, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string LocalTransporte { get; set; }

        /// <summary>
        /// The related records below are separate ConteudoLinha objects or other types. They are
        /// reachable from here but are not fields of this line.
        /// </summary>
        public ResponsavelPeloTransporteTRA ResponsavelPeloTransporteTRA { get; set; }

        public ResponsavelPeloTransporteTRI ResponsavelPeloTransporteTRI { get; set; }
        public ResponsavelpelaArmazenagemAMZ ResponsavelpelaArmazenagemAMZ { get; set; }
        public LocalEntregaTER LocalEntregaTER { get; set; }
        public AdquirenteADQ AdquirenteADQ { get; set; }

        public NotaFiscalNF NotaFiscalNF { get; set; }
    }
}
