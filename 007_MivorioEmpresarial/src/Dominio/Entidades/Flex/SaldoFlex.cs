/*
 * Maps rows of TBL_FLEX_SALDOS, one flex balance entry each, with LINQ to SQL attributes. It ties
 * a branch, origin, period, status and seller to a saldo and base unit value, plus two release
 * flags and an observation. No method acts on these values here.
 */
using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Dominio.Entidades.Flex
{
    [Table(Name = "TBL_FLEX_SALDOS")]
    public sealed class SaldoFlex
    {
        #region Propriedades

        /// <summary>
        /// Sole primary key column; IsDbGenerated is not set on it.
        /// </summary>
        [Column(Name = "CD_SALDO", IsPrimaryKey = true)]
        public int cdSaldo { get; set; }

        /// <summary>
        /// Nullable, unlike cdOrigem, so a balance row can exist without an origin item id.
        /// </summary>
        [Column(Name = "CD_ID_ITEM_ORIGEM")]
        public int? cdIdItemOrigem { get; set; }

        [Column(Name = "CD_FILIAL")]
        public int cdFilial { get; set; }

        [Column(Name = "CD_ORIGEM")]
        public int cdOrigem { get; set; }

        [Column(Name = "CD_PERIODO")]
        public int cdPeriodo { get; set; }

        [Column(Name = "CD_STATUS")]
        public int cdStatus { get; set; }

        /// <summary>
        /// Nullable, unlike cdVendedor, which always holds a number.
        /// </summary>
        [Column(Name = "CD_USUARIO")]
        public int? cdUsuario { get; set; }

        [Column(Name = "CD_VENDEDOR")]
        public int cdVendedor { get; set; }

        [Column(Name = "DS_OBS")]
        public string dsObs { get; set; }

        [Column(Name = "DT_CADASTRO")]
        public DateTime dtCadastro { get; set; }

        /// <summary>
        /// Both values are decimal, so they avoid the binary rounding of double.
        /// </summary>
        [Column(Name = "VL_SALDO")]
        public decimal vlSaldo { get; set; }

        [Column(Name = "VL_UNITARIO_BASE")]
        public decimal vlUnitarioBase { get; set; }
        
        /// <summary>
        /// Two independent flags, each false on a new instance until set.
        /// </summary>
        [Column(Name= "X_PERCENTUAL_VARIACAO_LIBERADO_GERENTE")]
        public bool xPercentualVariacaoLiberadoGerente { get; set; }

        [Column(Name = "X_VALOR_INFERIOR_MINIMO_LIBERADO")]
        public bool xValorInferiorMinimoLiberado { get; set; }

        #endregion Propriedades
    }
}
