/*
 * Reads rows from SEL_ANALISE_CREDITO_BENS_SICCA into a client code, a property name and a Rais
 * number, each bound through a Field attribute naming its source column.
 */
using Mivorio.Empresarial.Repository.Resources.Attributes;
using Mivorio.Empresarial.Repository.Resources.Enums;

namespace Mivorio.Empresarial.Entities.SICCA.Integracao
{
    [Table("SEL_ANALISE_CREDITO_BENS_SICCA")]
    public class Bens
    {
        [Field("Cliente")]
        public int ClienteCodigo { get; set; }

        [Field("Propriedade")]
        public string PropriedadeNome { get; set; }

        [Field("Rais")]
        public int PropriedadeRais { get; set; }
    }
}
