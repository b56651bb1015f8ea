/*
 * Holds four settable values with no logic or validation among them.
 */
namespace Mivorio.Empresarial.Entities.Financeiro {
    public class DadosContasAReceberFaturamento {
        public long NossoNumero {
            get; set;
        }

        public int CodigoContasAReceber {
            get; set;
        }

        public int NumeroParcela {
            get; set;
        }

        public decimal ValorParcela {
            get; set;
        }

        /// <summary>
        /// Sets nothing, so every property starts at zero until it is assigned.
        /// </summary>
        public DadosContasAReceberFaturamento() {

        }
    }
}
