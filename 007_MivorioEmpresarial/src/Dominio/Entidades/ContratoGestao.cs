/*
 * Maps rows of TBL_CONTRATOS_GESTAO for LINQ to SQL, adding these columns to whatever EntidadeBase
 * declares. Codes for entity, service, index, company, branch and the rest are plain integers with
 * no Association attribute, so related rows are joined in queries and not loaded through
 * properties. Value types mapped as nullable load NULL columns as null, while the non-nullable
 * ones need a value in every row that is read.
 */
using Mivorio.Empresarial.Dominio.Atributos;
using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Dominio.Entidades
{
    [Table(Name = "TBL_CONTRATOS_GESTAO")]
    public class ContratoGestao : EntidadeBase
    {
        /// <summary>
        /// This is the only SearchColumn in this type, with width 100. The key is not
        /// IsDbGenerated, so an insert sends the property's value as it was set.
        /// </summary>
        [Column(Name = "CD_CONTRATO", IsPrimaryKey = true)]
        [SearchColumn(Name = "Código", Width = 100)]
        [Filter(Name = "Código")]
        public int cdContrato { get; set; }

        [Column(Name = "CD_ENTIDADE")]
        public int cdEntidade { get; set; }

        [Column(Name = "CD_SERVICO")]
        public int cdServico { get; set; }

        [Column(Name = "CD_INDICE")]
        public int cdIndice { get; set; }

        [Column(Name = "DS_OBS")]
        public string dsObs { get; set; }

        [Column(Name = "DT_INICIO")]
        public DateTime dtInicio { get; set; }

        [Column(Name = "DT_FIM")]
        public DateTime dtFim { get; set; }

        [Column(Name = "X_FATURADO")]
        public bool xFaturado { get; set; }

        /// <summary>
        /// dtFaturado is nullable, unlike dtInicio and dtFim, so a contract row can exist with no
        /// billing date. A new object leaves dtInicio and dtFim at DateTime.MinValue until they are
        /// set.
        /// </summary>
        [Column(Name = "DT_FATURADO")]
        public DateTime? dtFaturado { get; set; }

        [Column(Name = "CD_EMPRESA")]
        public int? cdEmpresa { get; set; }

        [Column(Name = "CD_FILIAL")]
        public int? cdFilial { get; set; }

        [Column(Name = "X_ATIVO")]
        public bool xAtivo { get; set; }

        [Column(Name = "CD_CARTEIRA")]
        public int? cdCarteira { get; set; }

        [Column(Name = "CD_FORMA_PAGAMENTO")]
        public int? cdFormaPagamento { get; set; }

        [Column(Name = "DS_LOCAL_PRESTACAO")]
        public string dsLocalPrestacao { get; set; }

        [Column(Name = "DS_OBS_INTERNA")]
        public string dsObsInterna { get; set; }

        [Column(Name = "CD_EQUIPAMENTO")]
        public int? cdEquipamento { get; set; }

        [Column(Name = "DS_COMENTARIOS")]
        public string dsComentarios { get; set; }

        [Column(Name = "CD_OBRA")]
        public int? cdObra { get; set; }

        [Column(Name = "NR_CONTRATO")]
        public string nrContrato { get; set; }

        /// <summary>
        /// Month and year of the reajuste are stored as two separate nullable integers, so either
        /// one can be null on its own.
        /// </summary>
        [Column(Name = "NR_MES_REAJUSTE")]
        public int? nrMesReajuste { get; set; }

        [Column(Name = "NR_ANO_REAJUSTE")]
        public int? nrAnoReajuste { get; set; }

        [Column(Name = "VL_CONTRATO")]
        public decimal vlContrato { get; set; }

        [Column(Name = "VL_SALDO")]
        public decimal vlSaldo { get; set; }

        [Column(Name = "NR_FORMA_FATURAMENTO")]
        public int nrFormaFaturamento { get; set; }

        [Column(Name = "CD_ENTIDADE_FUNCIONARIO")]
        public int? cdEntidadeFuncionario { get; set; }

        [Column(Name = "CD_CIDADE")]
        public int? cdCidade { get; set; }
    }
}
