namespace Mivorio.Empresarial.Servico
{
    /// <summary>
    /// Base dos serviços do núcleo (Financeiro, TimeSheet, NFSe, Cidasc, ...): a conexão que o
    /// serviço recebe e o join dos usuários de cadastro e de atualização.
    /// </summary>
    public abstract class ServicoBase
    {
        protected readonly string _conexao;

        protected ServicoBase() { }

        protected ServicoBase(string conexao)
        {
            _conexao = conexao;
        }

        /// <summary>
        /// Junta à tabela o usuário que cadastrou (TBL_USUARIOS) e o que atualizou (TBL_USUARIOSAT).
        /// </summary>
        protected string ObterJoinUsuario(string tabela)
        {
            return $" LEFT JOIN TBL_USUARIOS ON TBL_USUARIOS.CD_USUARIO = {tabela}.CD_USUARIO " +
                   $" LEFT JOIN TBL_USUARIOS TBL_USUARIOSAT ON TBL_USUARIOSAT.CD_USUARIO = {tabela}.CD_USUARIOAT ";
        }
    }
}
