/*
 * Exception with two constructors: one forwards a caller's message, and the parameterless one uses
 * a fixed four-line text.
 */
using System;
using System.Text;

namespace Mivorio.Empresarial.Entities.Excecoes
{
    public class PeriodoContabilFechadoExcecao : Exception
    {
        public PeriodoContabilFechadoExcecao(string mensagemErro) :
            base(mensagemErro)
        {

        }

        public PeriodoContabilFechadoExcecao() : base(PeriodoContabilFechadoExcecao._mensagemErro)
        {

        }

        /// <summary>
        /// Each AppendLine ends its line with Environment.NewLine, and this static initializer runs
        /// before the parameterless constructor reads the field.
        /// </summary>
        private static readonly string _mensagemErro = new StringBuilder()
            .AppendLine("ATENÇÃO!")
            .AppendLine("A data informada encontra-se dentro do período contábil/fiscal fechado para esta empresa / filial.")
            .AppendLine("verifique as configurações pelo menu:")
            .AppendLine("[Gerenciador de empresas / Configuração do período contábil/fiscal]")
            .ToString();

    }
}
