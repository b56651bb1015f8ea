/*
 * Looks up one billing note by its CD_LANCAMENTO, using a repository that is created and disposed
 * within the call.
 */
using System;
using Mivorio.Empresarial.Enumerador;
using Mivorio.Empresarial.Dominio.Entidades;
using Mivorio.Empresarial.Repositorio;

namespace Mivorio.Empresarial.Servico.Faturamento
{
    public class Faturamento
    {
        #region Variáveis de Classe

        /// <summary>
        /// String de Conexão
        /// </summary>
        private string conexao { get; set; }

        #endregion

        /// <summary>
        /// Construtor
        /// </summary>
        /// <param name="conexao">String de Conexão</param>
        public Faturamento(string conexao)
        {
            this.conexao = conexao;
        }

        #region Métodos Públicos

        public NotasFaturamento BuscarNotaFiscalFaturamento(int codigo)
        {
            RepositorioBase repositorioBase = new RepositorioBase();
            try
            {
                // Only a WHERE clause is passed to the repository. For codigo 42, the text is
                // WHERE CD_LANCAMENTO = 42.
                return repositorioBase.Buscar<NotasFaturamento>(string.Format("WHERE CD_LANCAMENTO = {0}", codigo));
            }
            catch (Exception)
            {
                // A bare throw rethrows with the original stack trace, and the finally block still
                // disposes the repository.
                throw;
            }
            finally
            {
                repositorioBase.Dispose();
            }
        }

        #endregion
    }
}
