/*
 * Message-only exception that the table map throws on failed lookups or invalid entries.
 */
using System;

namespace Mivorio.Empresarial.Bibliotecas.MapaTabelas.Excecoes
{
    public class MapaTabelaExcecao : Exception
    {
        public MapaTabelaExcecao(string mensagemErro) : base(mensagemErro)
        {
        }
    }
}
