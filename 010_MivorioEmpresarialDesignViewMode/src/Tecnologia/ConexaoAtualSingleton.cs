using Mivorio.Empresarial.Entities.Configuracoes;

namespace Mivorio.Empresarial.Design.Tecnologia
{
    /// <summary>
    /// Guarda a conexão escolhida no login; os relatórios se conectam ao banco com ela.
    /// </summary>
    public static class ConexaoAtualSingleton
    {
        private static ConexaoConfiguracao _instancia;

        public static ConexaoConfiguracao ObterInstancia
        {
            get { return _instancia ?? new ConexaoConfiguracao(); }
        }

        public static void InjetarInstancia(ConexaoConfiguracao conexao)
        {
            _instancia = conexao;
        }
    }
}
