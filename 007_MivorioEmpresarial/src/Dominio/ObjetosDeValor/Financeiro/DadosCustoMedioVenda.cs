/*
 * Declares an internal class with no members, visible only inside its own assembly.
 */
using System.Xml.Serialization;

namespace Mivorio.Empresarial.Dominio.ObjetosDeValor.Financeiro
{
    internal class DadosCustoMedioVenda
    {
    }
}
