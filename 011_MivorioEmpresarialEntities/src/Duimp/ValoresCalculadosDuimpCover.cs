using System.Collections.Generic;

namespace Mivorio.Empresarial.Entities.Duimp
{
    /// <summary>
    /// Combines a DUIMP identification, cargo values and a list of calculated taxes; the list stays
    /// null until set.
    /// </summary>
    public class ValoresCalculadosDuimpCover
    {
        public IdentificadorDuimpCover Identificacao { get; set; }
        public CargaValoresCalculadosDuimpCover Carga { get; set; }
        public List<TributoCalculadoDuimpCover> TributosCalculados { get; set; }
    }
}
