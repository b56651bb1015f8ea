/*
 * Maps one MT transport line of a fixed-width export: the fixed "MT" marker, the carrier's
 * CPF/CNPJ with its punctuation stripped, and the carrier's name. CodigoTranportador has no layout
 * attribute and is not written.
 */
using Mivorio.GeradorArquivoTexto;

namespace Mivorio.Empresarial.Entities.Exportacoes.Siproquin.Blocos.Movimentacoes.NacionalProdutosQuimicos
{
    public class TransporteMT : ConteudoLinha
    {
        public TransporteMT()
            : base("", false, false)
        { }

        [ValorTexto(Indice = 1, PosicaoInicial = 1, PosicaoFinal = 3, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Tipo { get; } = "MT";


        public int CodigoTranportador { get; set; }

        /// <summary>
        /// Starting as "" means an unset value reads back as empty text, not null.
        /// </summary>
        private string _cnpj = "";
        [ValorTexto(Indice = 2, PosicaoInicial = 3, PosicaoFinal = 17, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string CpfCnpjTransportadora
        {
            get
            {
                return _cnpj;
            }
            set
            {
                // "12.345.678/0001-90" is stored as "12345678000190"; a null assignment throws,
                // since Length is read first.
                _cnpj = (value.Length == 0) ? value : value.Replace(".", "").Replace("-", "").Replace("/", "");
            }
        }

        [ValorTexto(Indice = 3, PosicaoInicial = 17, PosicaoFinal = 87, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string RazaoSocialTransportadora { get; set; } = "";
    }
}
