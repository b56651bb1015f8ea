using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Contabilidade
{
    /// <summary>
    /// Rates, bases and computed amounts for the two telecom funds; no table mapping applies to
    /// this class.
    /// </summary>
    public class DadosFustFunttel
    {
        /// <summary>
        /// Percentual do Fust.
        /// </summary>        
        public decimal AliquotaFust { get; set; }

        /// <summary>
        /// Valor da Base do Fust.
        /// </summary>        
        public decimal ValorBaseFust { get; set; }

        /// <summary>
        /// Valor do Fust calculado.
        /// </summary>        
        public decimal ValorFust { get; set; }

        /// <summary>
        /// Percentual do Funttel.
        /// </summary>        
        public decimal AliquotaFunttel { get; set; }

        /// <summary>
        /// Valor da Base do Funttel.
        /// </summary>        
        public decimal ValorBaseFunttel { get; set; }

        /// <summary>
        /// Valor do Funttel calculado.
        /// </summary>        
        public decimal ValorFunttel { get; set; }
    }
}
