/*
 * Maps rows of TBL_CUSTOS_DESDOBRADOS to settable properties through LINQ to SQL Table and Column
 * attributes. Each property names its column explicitly, so renaming a property does not change
 * the column it binds to. The class has no behavior of its own.
 */
using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Dominio.Entidades.DesdobramentoCustoAutomatico
{
    [Table(Name = "TBL_CUSTOS_DESDOBRADOS")]
    public sealed class DesdobramentoCusto
    {
        #region Propriedades

        [Column(Name = "CD_LANCAMENTO")]
        public long cdLancamento { get; set; }

        [Column(Name = "CD_ORIGEM")]
        public int cdOrigem { get; set; }
        [Column(Name="CD_ITEM")]
        public int cdItem { get; set; }

        [Column(Name = "DS_NOME_FORMULARIO")]
        public string dsNomeFormulario { get; set; }

        [Column(Name = "CD_USUARIO")]
        public long cdUsuario { get; set; }

        [Column(Name = "CD_USUARIOAT")]
        public long cdUsuarioat { get; set; }

        [Column(Name = "CD_EMPRESA")]
        public long cdEmpresa { get; set; }

        [Column(Name="CD_CENTRO_CUSTO")]
        public long cdCentroCusto { get; set; }

        [Column(Name = "DT_LANCAMENTO")]
        public DateTime dtLancamento { get; set; }

        /// <summary>
        /// Competence is kept as a string, unlike the DateTime columns, so its format is whatever
        /// the writer stores.
        /// </summary>
        [Column(Name = "DT_COMPETENCIA")]
        public string dtCompetencia { get; set; }

        /// <summary>
        /// Percent and cost are double, so sums of split values can carry binary rounding residue,
        /// e.g. 0.1 + 0.2 gives 0.30000000000000004 rather than 0.3.
        /// </summary>
        [Column(Name = "NR_PERCENTUAL")]
        public double nrPercentual { get; set; }

        [Column(Name = "VL_CUSTO")]
        public double vlCusto { get; set; }

        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime dtAtualizacao { get; set; }

        /// <summary>
        /// CD_ID is the only column flagged as primary key, and the attribute does not set
        /// IsDbGenerated.
        /// </summary>
        [Column(Name = "CD_ID", IsPrimaryKey=true)]
        public int cdId { get; set; }

        /// <summary>
        /// These trailing columns are nullable, so a split row may have no managerial account,
        /// dates, current account or installment data.
        /// </summary>
        [Column(Name = "CD_CONTA_GERENCIAL")]
        public long? cdContaGerencial { get; set; }

        [Column(Name="DT_EMISSAO")]
        public DateTime? dtEmissao { get; set; }

        [Column(Name = "DT_VENCIMENTO")]
        public DateTime? dtVencimento { get; set; }

        [Column(Name = "CD_CONTA_CORRENTE")]
        public long? cdContaCorrente { get; set; }

        [Column(Name="NR_PARCELAS")]
        public int? nrParcelas { get; set; }

        [Column(Name="NR_PARCELA")]
        public int? nrParcela { get; set; }

        [Column(Name="CD_ITEM_PARCELA")]
        public int? cdItemParcela { get; set; }
        #endregion Propriedades
    }
}
