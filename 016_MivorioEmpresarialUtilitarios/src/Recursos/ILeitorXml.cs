/*
 * Two-method contract; each member takes a path string and returns nothing.
 */
using System;
using Mivorio.Empresarial.Utilitarios.Recursos;

namespace Mivorio.Empresarial.Utilitarios.Recursos
{
    public interface ILeitorXml
    {
        void Carregar(String caminho);
        void Gravar(String caminho);
    }
}
