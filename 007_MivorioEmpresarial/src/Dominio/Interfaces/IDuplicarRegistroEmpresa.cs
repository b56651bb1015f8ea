using System;

namespace Mivorio.Empresarial.Dominio.Interfaces
{
    /// <summary>
    /// Copies registers from one company to another, reporting progress text through the callback.
    /// </summary>
    public interface IDuplicarRegistroEmpresa
    {
        /// <param name="codigoEmpresaOrigem">Código da empresa onde existem os registros que serão duplicados</param>
        /// <param name="codigoEmpresaDestino">Código da empresa onde os registros que serão duplicados</param>
        /// <param name="codigoUsuario">Código do usuário que está requisitando a duplicação (loggado)</param>
        /// <param name="callback">Action que retorna um objeto com a ação que está sendo feita para mostrar um loading</param>
        void Duplicar(int codigoEmpresaOrigem, int codigoEmpresaDestino, int codigoUsuario,Action<string> callback);
    }
}
