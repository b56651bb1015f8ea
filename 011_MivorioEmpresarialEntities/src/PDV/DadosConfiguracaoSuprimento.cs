/*
 * Carries three values mapped by column name, CodigoContaCorrenteSuprimento, the
 * ContabilizaSuprimento flag and CodigoContaCorrente; the class has no Table attribute.
 */
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.PDV
{
    public class DadosConfiguracaoSuprimento
    {
        [Column(Name = "CD_CONTA_CORRENTE_SUPRIMENTO")]
        public int CodigoContaCorrenteSuprimento { get; set; }

        [Column(Name = "X_CONTABILIZA_SUPRIMENTO")]
        public bool ContabilizaSuprimento { get; set; }

        [Column(Name="CD_CONTA_CORRENTE")]
        public int CodigoContaCorrente { get; set; }
    }
}
