/*
 * Maps one MA line of a fixed-width export, with ten text fields written in Indice order and
 * right-padded with spaces. Unlike the ADQ and TER layouts, every field starts one position
 * earlier, because the Tipo marker "MA" is two characters wide. Every text property and the
 * backing CPF/CNPJ field start as empty strings, so an unset field is written as empty text rather
 * than null.
 */
using Mivorio.GeradorArquivoTexto;

namespace Mivorio.Empresarial.Entities.Exportacoes.Siproquin.Blocos.Movimentacoes.NacionalProdutosQuimicos
{
    public class ArmazenagemMA : ConteudoLinha
    {
        public ArmazenagemMA()
            : base("", false, false)
        { }

        [ValorTexto(Indice = 1, PosicaoInicial = 1, PosicaoFinal = 3, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Tipo { get; } = "MA";

        public int CodigoLancamento { get; set; }

        /// <summary>
        /// Starts as "" so reading CpfCnpj before any assignment returns an empty string instead of
        /// null.
        /// </summary>
        private string _cnpj = "";
        [ValorTexto(Indice = 2, PosicaoInicial = 3, PosicaoFinal = 17, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string CpfCnpj
        {
            get
            {
                return _cnpj;
            }
            set
            {
                // Removes ".", "-" and "/", so "12.345.678/0001-90" becomes "12345678000190",
                // filling positions 3 to 17. A null assignment still throws, since Length is read
                // before anything else.
                _cnpj = (value.Length == 0) ? value : value.Replace(".", "").Replace("-", "").Replace("/", "");
            }
        }

        [ValorTexto(Indice = 3, PosicaoInicial = 17, PosicaoFinal = 87, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string RazaoSocial { get; set; } = "";

        [ValorTexto(Indice = 4, PosicaoInicial = 87, PosicaoFinal = 157, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Endereco { get; set; } = "";

        [ValorTexto(Indice =5, PosicaoInicial = 157, PosicaoFinal = 167, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Cep { get; set; } = "";

        [ValorTexto(Indice = 6, PosicaoInicial = 167, PosicaoFinal = 172, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Numero { get; set; } = "";

        [ValorTexto(Indice = 7, PosicaoInicial = 172, PosicaoFinal = 192, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Complemento { get; set; } = "";

        [ValorTexto(Indice =8, PosicaoInicial = 192, PosicaoFinal = 222, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Bairro { get; set; } = "";

        [ValorTexto(Indice = 9, PosicaoInicial = 222, PosicaoFinal = 224, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Uf { get; set; } = "";

        [ValorTexto(Indice = 10, PosicaoInicial = 224, PosicaoFinal = 231, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Municipio { get; set; } = "";
    }
}
