/*
 * Maps one UC line of a fixed-width export, with nine fields in Indice order. The first six fields
 * match MovimentoMM's layout, followed by a consumption code, a free-text note and a date. Ncm is
 * reformatted when read and Concentracao when written; the other properties are stored as given.
 */
using Mivorio.GeradorArquivoTexto;
using System;

namespace Mivorio.Empresarial.Entities.Exportacoes.Siproquin.Blocos.UtilizacaoConsumo
{
    public class UtilizacaoConsumoUC : ConteudoLinha
    {
        public UtilizacaoConsumoUC()
            : base("", false, false)
        { }

        /// <summary>
        /// The backing field for Ncm has no initial value, so it stays null until Ncm is set.
        /// </summary>
        private string _ncm;
        private string _concentracao;

        [ValorTexto(Indice = 1, PosicaoInicial = 1, PosicaoFinal = 3, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Tipo { get; } = "UC";

        [ValorTexto(Indice = 2, PosicaoInicial = 3, PosicaoFinal = 16, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Ncm
        {
            // "38249999" reads back as "PC3824.99.99"; values of any other length are returned
            // unchanged, and reading before a set throws.
            get
            {
                if (_ncm.Length == 8)
                {
                    return string.Format("PC{0}.{1}.{2}", _ncm.Substring(0, 4), _ncm.Substring(4, 2), _ncm.Substring(6, 2));
                }
                else
                    return _ncm;
            }
            set { _ncm = value; }
        }

        [ValorTexto(Indice = 3, PosicaoInicial = 16, PosicaoFinal = 19, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string Concentracao
        {
            get
            {
                return _concentracao;
            }
            // A single space becomes three spaces so the field stays blank. Any other value is
            // zero-padded to three, so "7" becomes "007", and longer values are not cut.
            set
            {
                if (value.Equals(" "))
                    _concentracao = "   ";
                else
                    _concentracao = value.PadLeft(3, '0');
            }
        }

        /// <summary>
        /// Unlike Densidade in MovimentoMM, this one sets Precisao = 2.
        /// </summary>
        [ValorDecimal(Indice = 4, PosicaoInicial = 19, PosicaoFinal = 24, LadoPad = LadoPad.Esquerda, CaracterPad = '0', Precisao = 2)]
        public decimal Densidade { get; set; }

        [ValorDecimal(Indice = 5, PosicaoInicial = 24, PosicaoFinal = 39, LadoPad = LadoPad.Esquerda, CaracterPad = '0', Precisao = 3)]
        public decimal Quantidade { get; set; }

        [ValorTexto(Indice = 6, PosicaoInicial = 39, PosicaoFinal = 40, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string UnidadeMedida { get; set; }

        /// <summary>
        /// This is an int written with space padding on the left, in the single position from 40 to
        /// 41.
        /// </summary>
        [ValorNumerico(Indice = 7, PosicaoInicial = 40, PosicaoFinal = 41, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public int CodigoConsumo { get; set; }

        [ValorTexto(Indice = 8, PosicaoInicial = 41, PosicaoFinal = 102, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string ObservacaoConsumo { get; set; }

        [ValorData(Indice = 9, PosicaoInicial = 102, PosicaoFinal = 112, LadoPad = LadoPad.Esquerda)]
        public DateTime DataTransformacao { get; set; }
    }
}
