using Mivorio.GeradorArquivoTexto;

namespace Mivorio.Empresarial.Entities.Exportacoes.Siproquin.Blocos.Movimentacoes.InternacionalProdutosQuimicos
{
    /// <summary>
    /// Carrier record of an international movement when the buyer carries (responsibility "A"):
    /// the carrier's name only. CodigoTransportador is not written and only links the carrier to
    /// its MVI record.
    /// </summary>
    public class ResponsavelPeloTransporteTRI : ConteudoLinha
    {
        public ResponsavelPeloTransporteTRI()
            : base("", false, false)
        { }

        [ValorTexto(Indice = 1, PosicaoInicial = 1, PosicaoFinal = 4, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Tipo { get; } = "TRI";

        public int CodigoTransportador { get; set; }

        [ValorTexto(Indice = 2, PosicaoInicial = 4, PosicaoFinal = 74, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string RazaoSocial { get; set; }
    }
}
