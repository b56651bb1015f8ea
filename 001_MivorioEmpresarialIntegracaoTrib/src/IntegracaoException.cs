/*
 * Provides a message-only integration exception and a static helper that logs a caller message
 * alongside exception text produced by an error-handling service.
 */
using System;
using Ninject;
using Mivorio.Empresarial.Negocios;
using Mivorio.Empresarial.Negocios.Servicos.Interfaces;
using Mivorio.Empresarial.Negocios.TratamentoErros;

namespace Mivorio.Empresarial.IntegracaoTributario
{
    public class IntegracaoException : Exception
    {
        #region Propriedades

        /// <summary>
        /// Resolved from the container once, when the class is first used.
        /// </summary>
        private static readonly TrataMensagensErroServico _tratador = new TrataMensagensErroServico(
            IoC.Kernel.Get<ITratadorErroTributarioServico>());

        #endregion

        public IntegracaoException(string message) : base(message)
        {}
    
        public static void GravarLog(string message, Exception ex)
        {
            Log.GravarLog(message + " | Erro: " + _tratador.TratarMensagens(ex));
        }
    }
}
