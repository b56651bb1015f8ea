/*
 * Carries the inputs for a DDA generation run as settable properties: repository access, a
 * date-time, a company code and a FiltrosLancamentos string.
 */
using Mivorio.Empresarial.Entities.Exportacoes.Dda;
using Mivorio.Empresarial.DBO;
using System;

namespace Mivorio.Empresarial.Negocios.Exportacoes.Dda
{
    public class GeracaoDdaParametros
    {
        public IRepositorioBase RepositorioBase { get; set; }
        public DateTime DataHora { get; set; }
        public int CodigoEmpresa { get; set; }
        public string FiltrosLancamentos { get; set; }
    }
}
