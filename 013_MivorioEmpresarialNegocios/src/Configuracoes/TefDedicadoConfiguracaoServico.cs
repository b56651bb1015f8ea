/*
 * Keeps dedicated TEF settings in a plain text file of KEY=value lines under a [Geral] header, at
 * the path given to the constructor. GravarArquivo deletes any existing file and writes all five
 * keys again. LerArquivo returns null if the file is missing and otherwise scans every line for
 * the known key names. File access goes through LeitorArquivo, which defaults to a
 * LeitorArquivoTexto created directly rather than resolved from the IoC kernel.
 */
using Mivorio.Empresarial.Utilitarios.Recursos;
using Mivorio.Empresarial.Entities.Configuracoes;

namespace Mivorio.Empresarial.Negocios.Configuracoes
{
    public class TefDedicadoConfiguracaoServico
    {
        private readonly string _caminhoArquivo;
        public ILeitorArquivo LeitorArquivo { get; set; } = new LeitorArquivoTexto();

        public TefDedicadoConfiguracaoServico(string caminhoArquivo)
        {
            _caminhoArquivo = caminhoArquivo;
        }

        private TefDedicadoConfiguracao LerInformacoesArquivo()
        {
            var tefDedicadoConfiguracao = new TefDedicadoConfiguracao();

            // Keys are matched with Contains, so a line holding the key text anywhere is taken,
            // the [Geral] header matches none, and a later matching line overwrites an earlier
            // one.
            foreach (var linha in LeitorArquivo.LerLinhas(_caminhoArquivo))
            {
                if (linha.Contains("IP_SERVIDOR_TEF"))
                {
                    // The value is the piece between the first and second '='; a matching line
                    // with no '=' makes the index throw IndexOutOfRangeException.
                    tefDedicadoConfiguracao.Servidor = linha.Split('=')[1];
                }

                if (linha.Contains("CODIGO_LOJA_TEF"))
                {
                    tefDedicadoConfiguracao.LojaTef = linha.Split('=')[1];
                }
                if (linha.Contains("TERMINAL_PDV_TEF"))
                {
                    tefDedicadoConfiguracao.TerminalTef = linha.Split('=')[1];
                }

                if (linha.Contains("CODIGO_POS"))
                {
                    tefDedicadoConfiguracao.CodigoPOS = linha.Split('=')[1];
                }

                if (linha.Contains("TIPO_TEF"))
                {
                    tefDedicadoConfiguracao.TipoTef = linha.Split('=')[1];
                }
            }

            return tefDedicadoConfiguracao;
        }

        private void GerarNovoArquivo(TefDedicadoConfiguracao configuracaoTef)
        {
            // An empty or null TipoTef is replaced with SITEF on the caller's own object, so the
            // change is still visible after GravarArquivo returns.
            if (string.IsNullOrEmpty(configuracaoTef.TipoTef))
            {
                configuracaoTef.TipoTef = "SITEF";
            }
            
            using (var gravador = LeitorArquivo.CriarArquivo(_caminhoArquivo))
            {
                gravador.GravarLinha("[Geral]");
                gravador.GravarLinha("IP_SERVIDOR_TEF=" + configuracaoTef.Servidor);
                gravador.GravarLinha("CODIGO_LOJA_TEF=" + configuracaoTef.LojaTef);
                gravador.GravarLinha("TERMINAL_PDV_TEF=" + configuracaoTef.TerminalTef);
                gravador.GravarLinha("CODIGO_POS=" + configuracaoTef.CodigoPOS);
                // Written in upper case, so a value saved as sitef reads back as SITEF.
                gravador.GravarLinha("TIPO_TEF=" + configuracaoTef.TipoTef.ToUpper());
            }
        }

        private void VerificarExistenciaArquivo()
        {
            if (LeitorArquivo.VerificarExistencia(_caminhoArquivo))
            {
                LeitorArquivo.Excluir(_caminhoArquivo);
            }
        }

        #region Metodos Publicos

        public TefDedicadoConfiguracao LerArquivo()
        {
            if (!LeitorArquivo.VerificarExistencia(_caminhoArquivo))
            {
                return null;
            }
            return LerInformacoesArquivo();
        }

        public void GravarArquivo(TefDedicadoConfiguracao configuracaoTef)
        {
            VerificarExistenciaArquivo();
            GerarNovoArquivo(configuracaoTef);
        }

        #endregion
    }
}
