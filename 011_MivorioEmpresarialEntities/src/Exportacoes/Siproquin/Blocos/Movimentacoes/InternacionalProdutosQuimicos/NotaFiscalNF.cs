/*
 * Maps one NF line of a fixed-width export: a fixed "NF" marker, the number, the date and the
 * operation, in Indice order. It also holds its item lines in Itens, which take no position in
 * this line.
 */
using Mivorio.GeradorArquivoTexto;
using System;
using System.Collections.Generic;

namespace Mivorio.Empresarial.Entities.Exportacoes.Siproquin.Blocos.Movimentacoes.InternacionalProdutosQuimicos
{
    public class NotaFiscalNF: ConteudoLinha
    {
        public NotaFiscalNF()
            : base("", false, false)
        { }

        [ValorTexto(Indice = 1, PosicaoInicial = 1, PosicaoFinal = 3, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Tipo { get; } = "NF";

        public int CodigoLancamento { get; set; }

        [ValorTexto(Indice = 2, PosicaoInicial = 3, PosicaoFinal = 13, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string NumeroNF { get; set; }

        [ValorData(Indice = 3, PosicaoInicial = 13, PosicaoFinal = 23, LadoPad = LadoPad.Direita)]
        public DateTime DataNF { get; set; }

        [ValorTexto(Indice = 4, PosicaoInicial = 23, PosicaoFinal = 24, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Operacao { get; set; }

        /// <summary>
        /// This has no layout attribute; each ItensNotaFiscalNF in it is its own line object.
        /// </summary>
        public IEnumerable<ItensNotaFiscalNF> Itens { get; set; }
    }
}
