/*
 * Holds the options of a recalculation request: a date range, branch, product, group and subgroup
 * codes kept as strings, two int mode selectors and three bool flags.
 */
using System;

namespace Mivorio.Empresarial.Entities.Estoque.RecalculoEstoque
{
    public class DadosRecalculo
    {
        /// <summary>
        /// Both dates are nullable, so the caller may leave either end of the range unset.
        /// </summary>
        public DateTime? DataInicial { get; set; }
        public DateTime? DataFinal { get; set; }
        public String CodigoFilial { get; set; }
        public String CodigoProduto { get; set; }
        public String CodigoGrupo { get; set; }
        public String CodigoSubGrupo { get; set; }
        public int TipoProcessamento { get; set; }
        public int ModuloRecalculo { get; set; }
        public Boolean X_Controle_por_Lote { get; set; }
        public Boolean X_Controle_por_Almoxarifado { get; set; }
        public Boolean X_Estoque_Importacao_Dados { get; set; }
    }
}
