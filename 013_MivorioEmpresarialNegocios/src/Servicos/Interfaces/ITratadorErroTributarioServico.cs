using System;

namespace Mivorio.Empresarial.Negocios.Servicos.Interfaces
{
    /// <summary>
    /// Turns a database error of the tax system into a message for the user, when it knows the error.
    /// </summary>
    public interface ITratadorErroTributarioServico
    {
        bool TentarTratarErro(Exception ex, out string mensagemTratada);
    }
}
