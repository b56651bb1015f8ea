/*
 * Maps one ADQ line of a fixed-width text export. Each property with a ValorTexto attribute
 * becomes a field, ordered by Indice, placed between PosicaoInicial and PosicaoFinal, and padded
 * on the right with spaces. The base ConteudoLinha is built with an empty string and two false
 * flags. Tipo is a fixed, read-only marker written as the first field. Only CpfCnpj reshapes its
 * input; every other property is stored as given.
 */
using Mivorio.GeradorArquivoTexto;

namespace Mivorio.Empresarial.Entities.Exportacoes.Siproquin.Blocos.Movimentacoes.InternacionalProdutosQuimicos
{
    public class AdquirenteADQ: ConteudoLinha
    {
        public AdquirenteADQ()
            : base("", false, false)
        { }

        [ValorTexto(Indice = 1, PosicaoInicial = 1, PosicaoFinal = 4, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Tipo { get; } = "ADQ";

        private string _cnpj;
        /// <summary>
        /// Each field's PosicaoFinal equals the next field's PosicaoInicial, so changing one width
        /// means shifting every later field.
        /// </summary>
        [ValorTexto(Indice = 2, PosicaoInicial = 4, PosicaoFinal = 18, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string CpfCnpj {
            get
            {
                return _cnpj;
            }
            // Strips dots, hyphens and slashes, so "12.345.678/0001-90" is stored as
            // "12345678000190", the 14 characters between positions 4 and 18. The value must not
            // be null, because Length is read first.
            set
            {
                _cnpj = (value.Length == 0) ? value : value.Replace(".", "").Replace("-", "").Replace("/", "");
            }
        }

        [ValorTexto(Indice =3, PosicaoInicial = 18, PosicaoFinal = 88, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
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
