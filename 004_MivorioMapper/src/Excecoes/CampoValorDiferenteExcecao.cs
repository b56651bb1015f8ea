/*
 * Exception built from a field name, reporting that the field's value differs between objects.
 */
using System;

namespace Mivorio.Mapper.Excecoes
{
    public class CampoValorDiferenteExcecao:Exception
    {
        public CampoValorDiferenteExcecao(string nomeCampo) : base($"Campo: {nomeCampo} esta com valor divergente entre os objetos")
        {
        }
    }
}
