/*
 * Maps rows of TBL_CONTRATOS_GESTAO_VALORES_FIXOS for LINQ to SQL, each with a quantity, a value,
 * a date range and one flag per month, on top of the members EntidadeBase declares. cdContrato and
 * cdServico are nullable integers with no Association attribute. A row can therefore exist without
 * either code, and any link to ContratoGestao is made by matching values in queries.
 */
using Mivorio.Empresarial.Dominio.Atributos;
using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Dominio.Entidades
{
    [Table(Name = "TBL_CONTRATOS_GESTAO_VALORES_FIXOS")]
    public class ContratoGestaoValorFixo : EntidadeBase
    {
        /// <summary>
        /// The key is not IsDbGenerated, so an insert writes the property's current value, which is
        /// 0 on a new object.
        /// </summary>
        [Column(Name = "CD_VALOR_FIXO", IsPrimaryKey = true)]
        public int cdValorFixo { get; set; }

        [Column(Name = "CD_INDICE")]
        public int? cdIndice { get; set; }

        [Column(Name = "CD_CONTRATO")]
        public int? cdContrato { get; set; }

        [Column(Name = "DS_COMPLEMENTO_SERVICO")]
        public string dsComplementoServico { get; set; }

        [Column(Name = "DS_OBS")]
        public string dsObs { get; set; }

        [Column(Name = "DT_INICIO")]
        public DateTime dtInicio { get; set; }

        [Column(Name = "DT_FIM")]
        public DateTime dtFim { get; set; }

        /// <summary>
        /// This date is non-nullable, unlike dtReajusteValor below. A row loaded with NULL here
        /// makes LINQ to SQL throw, and a new object inserts DateTime.MinValue unless the date is
        /// set.
        /// </summary>
        [Column(Name = "DT_REAJUSTE")]
        public DateTime dtReajuste { get; set; }

        [Column(Name = "NR_QUANTIDADE")]
        public decimal nrQuantidade { get; set; }

        [Column(Name = "VL_VALOR")]
        public decimal vlValor { get; set; }

        /// <summary>
        /// There are twelve independent boolean flags, xPeriodoJaneiro through xPeriodoDezembro.
        /// Nothing in this type ties them together, so any combination can be stored, including all
        /// false.
        /// </summary>
        [Column(Name = "X_PERIODO_JANEIRO")]
        public bool xPeriodoJaneiro { get; set; }

        [Column(Name = "X_PERIODO_FEVEREIRO")]
        public bool xPeriodoFevereiro { get; set; }

        [Column(Name = "X_PERIODO_MARCO")]
        public bool xPeriodoMarco { get; set; }

        [Column(Name = "X_PERIODO_ABRIL")]
        public bool xPeriodoAbril { get; set; }

        [Column(Name = "X_PERIODO_MAIO")]
        public bool xPeriodoMaio { get; set; }

        [Column(Name = "X_PERIODO_JUNHO")]
        public bool xPeriodoJunho { get; set; }

        [Column(Name = "X_PERIODO_JULHO")]
        public bool xPeriodoJulho { get; set; }

        [Column(Name = "X_PERIODO_AGOSTO")]
        public bool xPeriodoAgosto { get; set; }

        [Column(Name = "X_PERIODO_SETEMBRO")]
        public bool xPeriodoSetembro { get; set; }

        [Column(Name = "X_PERIODO_OUTUBRO")]
        public bool xPeriodoOutubro { get; set; }

        [Column(Name = "X_PERIODO_NOVEMBRO")]
        public bool xPeriodoNovembro { get; set; }

        [Column(Name = "X_PERIODO_DEZEMBRO")]
        public bool xPeriodoDezembro { get; set; }

        [Column(Name = "CD_SERVICO")]
        public int? cdServico { get; set; }

        [Column(Name = "X_ATIVO")]
        public bool xAtivo { get; set; }

        [Column(Name = "CD_VENDEDOR")]
        public int? cdVendedor { get; set; }

        [Column(Name = "DS_CODIGO_AUXILIAR")]
        public string dsCodigoAuxiliar { get; set; }

        [Column(Name = "DT_REAJUSTE_VALOR")]
        public DateTime? dtReajusteValor { get; set; }
    }
}
