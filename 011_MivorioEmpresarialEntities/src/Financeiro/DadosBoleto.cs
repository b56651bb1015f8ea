/*
 * A plain object with no mapping attributes that groups a lookup kind, parcel ids, a PDF path, and
 * company, branch and entry codes.
 */
using System.Collections.Generic;

namespace Mivorio.Empresarial.Entities.Financeiro
{
    public class DadosBoleto
    {
        #region Propriedades
        public TipoCodigoBuscaParcela TipoCodigoBuscaParcela { get; set; }
        /// <summary>
        /// listaIdsParcelas is null until assigned, so check it before enumerating.
        /// </summary>
        public IEnumerable<int> listaIdsParcelas { get; set; }
        public string CaminhoPdf { get; set; }
        public int CodigoEmpresa { get; set; }
        public int CodigoFilial { get; set; }
        public int CodigoLancamento { get; set; }
        #endregion
    }
}
