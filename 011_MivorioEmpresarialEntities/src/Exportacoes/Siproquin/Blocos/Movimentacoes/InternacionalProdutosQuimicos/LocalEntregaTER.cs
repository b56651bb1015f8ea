/*
 * Maps one TER line of a fixed-width text export with the same ten-field layout and positions as
 * AdquirenteADQ, except that the fixed Tipo marker is "TER". Properties with a ValorTexto
 * attribute are written in Indice order, right-padded with spaces between their start and end
 * positions. CodigoEnderecoEntrega carries no attribute, so it holds data beside the line rather
 * than in it.
 */
using Mivorio.GeradorArquivoTexto;

namespace Mivorio.Empresarial.Entities.Exportacoes.Siproquin.Blocos.Movimentacoes.InternacionalProdutosQuimicos
{
    public class LocalEntregaTER: ConteudoLinha
    {
        public LocalEntregaTER()
            : base("", false, false)
        { }

        [ValorTexto(Indice = 1, PosicaoInicial = 1, PosicaoFinal = 4, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Tipo { get; } = "TER";

        /// <summary>
        /// This has no layout attribute, so it is not written into the line.
        /// </summary>
        public int CodigoEnderecoEntrega { get; set; }

        private string _cnpj;
        /// <summary>
        /// This spans positions 4 to 18. Since each field ends where the next begins, a wider value
        /// would have to move every later field.
        /// </summary>
        [ValorTexto(Indice = 2, PosicaoInicial = 4, PosicaoFinal = 18, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string CpfCnpj
        {
            get
            {
                return _cnpj;
            }
            // Removes ".", "-" and "/", so "123.456.789-09" is stored as "12345678909". An empty
            // string is kept as is, and null throws because Length is read first.
            set
            {
                _cnpj = (value.Length == 0) ? value : value.Replace(".", "").Replace("-", "").Replace("/", "");
            }
        }

        [ValorTexto(Indice = 3, PosicaoInicial = 18, PosicaoFinal = 88, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string RazaoSocial { get; set; }

        [ValorTexto(Indice = 4, PosicaoInicial = 88, PosicaoFinal = 158, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Endereco { get; set; }

        [ValorTexto(Indice = 5, PosicaoInicial = 158, PosicaoFinal = 168, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Cep { get; set; }

        [ValorTexto(Indice = 6, PosicaoInicial = 168, PosicaoFinal = 173, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Numero { get; set; }

        [ValorTexto(Indice = 7, PosicaoInicial = 173, PosicaoFinal = 193, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Complemento { get; set; }

        [ValorTexto(Indice = 8, PosicaoInicial = 193, PosicaoFinal = 223, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Bairro { get; set; }

        [ValorTexto(Indice = 9, PosicaoInicial = 223, PosicaoFinal = 225, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Uf { get; set; }

        [ValorTexto(Indice = 10, PosicaoInicial = 225, PosicaoFinal = 232, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Municipio { get; set; }
    }
}
