using System;
using Mivorio.Empresarial.Negocios.Servicos.Interfaces;

namespace Mivorio.Empresarial.Negocios.TratamentoErros
{
    /// <summary>
    /// Gives the text to show or log for an error: the handler's message when it knows the error,
    /// else the exception's own message.
    /// </summary>
    public class TrataMensagensErroServico
    {
        private readonly ITratadorErroTributarioServico _tratador;

        public TrataMensagensErroServico(ITratadorErroTributarioServico tratador)
        {
            _tratador = tratador;
        }

        public string TratarMensagens(Exception ex)
        {
            return _tratador.TentarTratarErro(ex, out string mensagemTratada) ? mensagemTratada : ex.Message;
        }
    }
}
