using System;

namespace Mivorio.Empresarial.Negocios.Integracoes.Pluggto.Exceptions
{
    /// <summary>
    /// An order of the hub that cannot be brought in or updated; the routine logs it and goes on
    /// with the next order.
    /// </summary>
    public class ExceptionBaixaPedido : Exception
    {
        public ExceptionBaixaPedido(string mensagem) : base(mensagem)
        {
        }
    }
}
