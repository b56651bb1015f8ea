/*
 * Holds three flags that select which of state IBS, municipal IBS and CBS are calculated.
 */
namespace Mivorio.Empresarial.Negocios.Estoque.Dtos
{
    public class ReformaTributariaRegrasCalcularDto
    {
        #region Propriedades

        public bool CalculaIbsEstadual { get; set; }
        public bool CalculaIbsMunicipal { get; set; }
        public bool CalculaCbs { get; set; }

        #endregion
    }
}
