/*
 * Exception whose message is built from the database and application version strings given to its
 * constructor.
 */
using System;
using System.Text;

namespace Mivorio.Empresarial.Entities.Excecoes
{
    public class VersaoExecutavelBancoDiferenteExcecao : Exception
    {
        public VersaoExecutavelBancoDiferenteExcecao(String versaoBanco, String versaoExecutavel)
            : base(RetornarMensagemErro(versaoBanco, versaoExecutavel))
        {
        }

        /// <summary>
        /// Static because it runs inside the base constructor call, before the instance exists;
        /// inputs "x" and "y" give four lines ending with "Versão Banco: x" and "Versão Aplicação:
        /// y".
        /// </summary>
        private static String RetornarMensagemErro(String versaoBanco, String versaoExecutavel)
        {
            StringBuilder builder = new StringBuilder();
            builder.AppendLine("Versão do banco de dados é diferente da aplicação.");
            builder.AppendLine("Favor realizar atualização.");
            builder.AppendLine(String.Format("Versão Banco: {0}", versaoBanco));
            builder.AppendLine(String.Format("Versão Aplicação: {0}", versaoExecutavel));

            return builder.ToString();
        }

    }
}
