/*
 * Maps the MVN header line of a fixed-width export and links its related lines. Nine fields are
 * written in Indice order. CodigoLancamento, Origem and CodigoTranportador have no layout
 * attribute and stay off the line. MovimentosMM, TransporteMT and ArmazenagemMA hold the MM, MT
 * and MA records that belong with this movement, each a ConteudoLinha of its own.
 */
using Mivorio.GeradorArquivoTexto;
using System;
using System.Collections.Generic;

namespace Mivorio.Empresarial.Entities.Exportacoes.Siproquin.Blocos.Movimentacoes.NacionalProdutosQuimicos
{
    public class MovimentacaoNacionalProdutosQuimicosMVN: ConteudoLinha
    {
        public MovimentacaoNacionalProdutosQuimicosMVN()
            : base("", false, false)
        { }

        [ValorTexto(Indice = 1, PosicaoInicial = 1, PosicaoFinal = 4, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Tipo { get; } = "MVN";

        /// <summary>
        /// This has no layout attribute, so it is not written into the MVN line.
        /// </summary>
        public int CodigoLancamento { get; set; }

        public int Origem { get; set; }

        [ValorTexto(Indice = 2, PosicaoInicial = 4, PosicaoFinal = 5, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string FluxoMovimentacao { get; set; }

        public int CodigoTranportador { get; set; }

        [ValorTexto(Indice = 3, PosicaoInicial = 5, PosicaoFinal = 7, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Operacao { get; set; }

        private string _cnpj;
        [ValorTexto(Indice = 4, PosicaoInicial = 7, PosicaoFinal = 21, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string CpfCnpj { get {
                return _cnpj;
            }
            // Strips ".", "-" and "/" before storing; "12.345.678/0001-90" becomes
            // "12345678000190", the 14 positions from 7 to 21. Null throws here.
            set {
                _cnpj = (value.Length == 0) ? value : value.Replace(".", "").Replace("-", "").Replace("/", "");
            } } 

        [ValorTexto(Indice = 5, PosicaoInicial = 21, PosicaoFinal = 90, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string RazaoSocial { get; set; }

        [ValorTexto(Indice = 6, PosicaoInicial = 90, PosicaoFinal = 100, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string NumeroNf { get; set; }

        /// <summary>
        /// This date field pads on the left, unlike the right padding that the MVI and NF date
        /// fields use.
        /// </summary>
        [ValorData(Indice = 7, PosicaoInicial = 100, PosicaoFinal = 110, LadoPad = LadoPad.Esquerda)]
        public DateTime DataEmissaoNF { get; set; }

        [ValorTexto(Indice = 8, PosicaoInicial = 110, PosicaoFinal = 111, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Armazenagem { get; set; }

        [ValorTexto(Indice = 9, PosicaoInicial = 111, PosicaoFinal = 112, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string ResponsavelTransporte { get; set; }

        /// <summary>
        /// These are not fields of this line; each MovimentoMM in the sequence is its own line
        /// object.
        /// </summary>
        public IEnumerable<MovimentoMM> MovimentosMM { get; set; }
        public TransporteMT TransporteMT { get; set; }
        public ArmazenagemMA ArmazenagemMA { get; set; }
    }
}
