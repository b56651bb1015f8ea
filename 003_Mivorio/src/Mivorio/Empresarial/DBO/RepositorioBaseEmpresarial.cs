using Mivorio.Empresarial.DBO.Enumeradoes;

namespace Mivorio.Empresarial.DBO
{
    /// <summary>
    /// Repositório base específico para o sistema empresarial
    /// </summary>
    public class RepositorioBaseEmpresarial : RepositorioBase
    {
        /// <summary>
        /// Instância injetada do repositório
        /// </summary>
        private static RepositorioBase _instancia;

        /// <summary>
        /// Instância do repositório de log
        /// </summary>
        private static RepositorioBase _instanciaBancoLog;

        /// <summary>
        /// Obtém a instância injetada ou uma nova instância do repositório
        /// </summary>
        public static RepositorioBase ObterInstancia
        {
            // Without an injected instance, each read builds a new repository that reads the
            // configuration again.
            get { return _instancia ?? new RepositorioBaseEmpresarial(); }
        }

        /// <summary>
        /// Obtém a instância do repositório de log
        /// </summary>
        public static RepositorioBase ObterInstanciaLog
        {
            // Null until InicializarBancoLog has been called.
            get { return _instanciaBancoLog; }
        }

        /// <summary>
        /// Injeta uma instância customizada
        /// </summary>
        /// <param name="repositorioBase">Repositório a ser injetado</param>
        public static void InjetarInstancia(RepositorioBase repositorioBase)
        {
            // Shared by every caller. Passing null goes back to a new instance per read.
            _instancia = repositorioBase;
        }

        /// <summary>
        /// Inicializa o banco de log
        /// </summary>
        /// <param name="stringConexao">String de conexão do banco de log</param>
        public static void InicializarBancoLog(string stringConexao)
        {
            // Only the first call's connection string is used, with the default
            // TipoBanco.SqlServer. Later calls are ignored.
            _instanciaBancoLog = _instanciaBancoLog ?? new RepositorioBase(stringConexao);
        }
    }
}
