using Mivorio.GeradorArquivoTexto;

namespace Mivorio.Empresarial.Entities.Exportacoes.Siproquin.Blocos.Movimentacoes.InternacionalProdutosQuimicos
{
    /// <summary>
    /// Carrier record of an international movement when the carrier is a Brazilian company
    /// (responsibility "T"); laid out as the national carrier record MT. CodigoTransportador is not
    /// written and only links the carrier to its MVI record.
    /// </summary>
    public class ResponsavelPeloTransporteTRA : ConteudoLinha
    {
        public ResponsavelPeloTransporteTRA()
            : base("", false, false)
        { }

        [ValorTexto(Indice = 1, PosicaoInicial = 1, PosicaoFinal = 4, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Tipo { get; } = "TRA";

        public int CodigoTransportador { get; set; }

        private string _cnpj;
        [ValorTexto(Indice = 2, PosicaoInicial = 4, PosicaoFinal = 18, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string CpfCnpj
        {
            get
            {
                return _cnpj;
            }
            set
            {
                // Strips punctuation from the tax ID, as the other Siproquim records do.
                _cnpj = (value.Length == 0) ? value : value.Replace(".", "").Replace("-", "").Replace("/", "");
            }
        }

        [ValorTexto(Indice = 3, PosicaoInicial = 18, PosicaoFinal = 88, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string RazaoSocial { get; set; }
    }
}
