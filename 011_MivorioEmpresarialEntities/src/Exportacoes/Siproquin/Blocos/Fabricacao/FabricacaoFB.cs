using System;
using Mivorio.GeradorArquivoTexto;

namespace Mivorio.Empresarial.Entities.Exportacoes.Siproquin.Blocos.Fabricacao
{
    /// <summary>
    /// Fixed-width FB line: a controlled composite product made in a finished production order, laid
    /// out as the UF line (NCM, concentration, density, quantity, unit, description, date).
    /// </summary>
    public class FabricacaoFB : ConteudoLinha
    {
        private string _ncm;
        [ValorTexto(Indice = 2, PosicaoInicial = 3, PosicaoFinal = 16, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Ncm
        {
            // Eight digits become a PC-prefixed dotted code, as in the other blocks; other lengths pass through.
            get
            {
                if (_ncm.Length == 8)
                    return $"PC{_ncm.Substring(0, 4)}.{_ncm.Substring(4, 2)}.{_ncm.Substring(6, 2)}";
                else
                    return _ncm;
            }
            set { _ncm = value; }
        }

        private string _concentracao;
        [ValorTexto(Indice = 3, PosicaoInicial = 16, PosicaoFinal = 19, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string Concentracao
        {
            get { return _concentracao; }
            // One space (a composite product) becomes three blanks; other values are zero-padded to 3.
            set { _concentracao = value.Equals(" ") ? "   " : value.PadLeft(3, '0'); }
        }

        [ValorDecimal(Indice = 4, PosicaoInicial = 19, PosicaoFinal = 24, LadoPad = LadoPad.Esquerda, CaracterPad = '0', Precisao = 2)]
        public decimal Densidade { get; set; }

        [ValorDecimal(Indice = 5, PosicaoInicial = 24, PosicaoFinal = 39, LadoPad = LadoPad.Esquerda, CaracterPad = '0', Precisao = 3)]
        public decimal Quantidade { get; set; }

        [ValorTexto(Indice = 6, PosicaoInicial = 39, PosicaoFinal = 40, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string UnidadeMedida { get; set; }

        [ValorTexto(Indice = 7, PosicaoInicial = 40, PosicaoFinal = 240, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string DescricaoProducao { get; set; }

        [ValorData(Indice = 8, PosicaoInicial = 240, PosicaoFinal = 250, LadoPad = LadoPad.Esquerda)]
        public DateTime DataProducao { get; set; }

        [ValorTexto(Indice = 1, PosicaoInicial = 1, PosicaoFinal = 3, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Tipo { get; } = "FB";

        public FabricacaoFB() : base("")
        {
        }
    }
}
