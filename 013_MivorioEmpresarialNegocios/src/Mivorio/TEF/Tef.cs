// Stands in for the TEF client of the maker's card-transaction product: it drives a card terminal
// through its server (SiTef/D-TEF), a device these machines lack. The stand-in keeps the server
// settings, never connects, and answers every request as an operation that has ended.
using System.Text;
using Mivorio.Empresarial.Entities.Faturamento.Enumeradores;
using Mivorio.TEF.Entidades.Base;

namespace Mivorio.TEF
{
    public class Tef
    {
        public delegate void SelecionarOpcaoEvento(string titulo, ref StringBuilder descricaoRetorno, bool exibirCaixaPergunta = false);
        public delegate void EntradaValoresEvento(string titulo, string listaOpcoes, ref int opcaoEscolhida, ref string dadosDigitados, bool informarDados, int tamanhoMaximo = 0, bool campoData = false);
        public delegate void AtualizarTextoEvento(string texto, bool pix = false, bool exibirImagem = false);
        public delegate void ImprimirEvento(string conteudo);

        public event SelecionarOpcaoEvento EventoSelecionarOpcao;
        public event EntradaValoresEvento EventoEntradaValores;
        public event AtualizarTextoEvento EventoAtualizarTexto;
        public event ImprimirEvento EventoImprimir;

        private readonly InformacoesServidor _informacoesServidor;

        public Tef(InformacoesServidor informacoesServidor)
        {
            _informacoesServidor = informacoesServidor;
        }

        public TipoTef ObterTipoTef() => _informacoesServidor.TipoTef;

        public void IniciarConexao()
        {
        }

        public void BuscarOpcoesTefAdministrativo()
        {
            EventoAtualizarTexto?.Invoke($"Servidor TEF {_informacoesServidor.Endereco} indisponível");
        }

        public void InformarOpcaoTefAdminstrativo(string indiceOpcao, out bool fecharTela, bool processar = false)
        {
            fecharTela = true;
        }

        public void CancelarOperacao()
        {
        }
    }
}
