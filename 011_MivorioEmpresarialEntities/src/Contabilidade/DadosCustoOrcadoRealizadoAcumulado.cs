/*
 * Maps rows of TMP_CUSTOS_ORCADO_REALIZADO_ACUMULADO. Each row pairs realized cost with budgeted
 * amounts for the month, up to the month and up to the previous month, labelled by family
 * classification and management account.
 */
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Contabilidade
{
    [Table(Name = "TMP_CUSTOS_ORCADO_REALIZADO_ACUMULADO")]
    public class DadosCustoOrcadoRealizadoAcumulado
    {
        [Column(Name = "VL_CUSTO_REALIZADO_ATE_MES")]
        public decimal ValorCustoRealizadoAteMes { get; set; }
        [Column(Name = "VL_CUSTO_REALIZADO_ATE_MES_ANT")]
        public decimal ValorCustoRealizadoAteMesAnterior { get; set; }
        [Column(Name = "VL_CUSTO_REALIZADO_MES")]
        public decimal ValorCustoRealizadoMes { get; set; }
        [Column(Name = "VL_ORCADO_ATE_MES")]
        public decimal ValorOrcadoAteMes { get; set; }
        [Column(Name = "VL_ORCADO_ATE_MES_ANT")]
        public decimal ValorOrcadoAteMesAnterior { get; set; }
        [Column(Name = "VL_ORCADO_MES")]
        public decimal ValorOrcadoMes { get; set; }
        /// <summary>
        /// Company, branch and user are nullable and load as null when their columns are NULL.
        /// </summary>
        [Column(Name = "CD_EMPRESA")]
        public int? CodigoEmpresa { get; set; }
        [Column(Name = "CD_FILIAL")]
        public int? CodigoFilial { get; set; }
        [Column(Name = "CD_USUARIO")]
        public int? CodigoUsuario { get; set; }
        /// <summary>
        /// The competence date is held as a string, so its format is whatever the table stores and
        /// any ordering on it is textual.
        /// </summary>
        [Column(Name = "DT_COMPETENCIA")]
        public string DataCompetencia { get; set; }
        [Column(Name = "DS_CLASSIFICACAO_FAMILIA")]
        public string DescricaoClassificacaoFamilia { get; set; }
        [Column(Name = "DS_CONTA_GERENCIAL_FAMILIA")]
        public string DescricaoContaGerencialFamilia { get; set; }
    }
}
