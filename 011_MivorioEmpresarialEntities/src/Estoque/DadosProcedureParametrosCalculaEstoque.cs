/*
 * Parameter bag whose uppercase property names mirror database column names. It has no mapping
 * attributes and no logic, so callers fill every value themselves.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Estoque
{
    public class DadosProcedureParametrosCalculaEstoque
    {
        public int CD_EMPRESA { get; set; }
        public int CD_ORIGEM { get; set; }
        public int CD_LANCAMENTO { get; set; }
        public int CD_ID { get; set; }
        public DateTime DT_KARDEX { get; set; }
        public int CD_FILIAL { get; set; }
        public int CD_MATERIAL { get; set; }
        /// <summary>
        /// The X_ values are ints rather than bools, so callers pass numbers, not true or false.
        /// </summary>
        public int X_ESTOQUE_LOTE { get; set; }
        public int X_ESTOQUE_ALMOXARIFADO { get; set; }
        public int X_ESTOQUE_IMPORTACAO_DADOS { get; set; }
        public int NR_TIPO_CALCULO { get; set; }
    }
}
