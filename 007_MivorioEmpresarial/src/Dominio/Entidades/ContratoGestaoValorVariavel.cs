/*
 * Maps rows of TBL_CONTRATOS_GESTAO_VALORES_VARIAVEIS for LINQ to SQL, each a dated entry with a
 * quantity, a unit value and a materials value, adding these columns to those EntidadeBase
 * declares. cdEntidade and cdServico are non-nullable here, unlike the codes on the fixed-value
 * rows, so every row loaded must hold both codes.
 */
using Mivorio.Empresarial.Dominio.Atributos;
using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Dominio.Entidades
{
    [Table(Name = "TBL_CONTRATOS_GESTAO_VALORES_VARIAVEIS")]
    public class ContratoGestaoValorVariavel : EntidadeBase
    {
        [Column(Name = "CD_VALOR_VARIAVEL", IsPrimaryKey = true)]
        public int cdValorVariavel { get; set; }
        
        [Column(Name = "CD_ENTIDADE")]
        public int cdEntidade { get; set; }

        [Column(Name = "CD_SERVICO")]        
        public int cdServico { get; set; }

        [Column(Name = "DS_OBS")]        
        public string dsObs { get; set; }

        [Column(Name = "DT_LANCAMENTO")]        
        public DateTime dtLancamento { get; set; }

        /// <summary>
        /// Quantity, unit value and materials value are stored as separate decimals, and no total
        /// column is mapped in this type.
        /// </summary>
        [Column(Name = "NR_QUANTIDADE")]        
        public decimal nrQuantidade { get; set; }

        [Column(Name = "VL_UNITARIO")]        
        public decimal vlUnitario { get; set; }

        /// <summary>
        /// The date range is nullable here, so an entry can have no range. dtLancamento is the only
        /// date that every row must carry.
        /// </summary>
        [Column(Name = "DT_INICIO")]        
        public DateTime? dtInicio { get; set; }

        [Column(Name = "DT_FIM")]        
        public DateTime? dtFim { get; set; }

        [Column(Name = "CD_EMPRESA")]        
        public int? cdEmpresa { get; set; }

        [Column(Name = "CD_FILIAL")]        
        public int? cdFilial { get; set; }

        [Column(Name = "X_ATIVO")]        
        public bool xAtivo { get; set; }

        [Column(Name = "DS_REFERENTE")]        
        public string dsReferente { get; set; }

        [Column(Name = "CD_OBRA")]        
        public int? cdObra { get; set; }        

        [Column(Name = "VL_MATERIAIS")]
        public decimal vlMateriais { get; set; }

        [Column(Name = "CD_CONTRATO_VINCULADO")]
        public int? cdContratoVinculado { get; set; } 

        [Column(Name = "NR_CONTRATO")]
        public string nrContrato { get; set; }

        [Column(Name = "CD_VENDEDOR")]
        public int? cdVendedor { get; set; }


        [Column(Name = "DS_CODIGO_AUXILIAR")]
        public string dsCodigoAuxiliar { get; set; }

        [Column(Name = "DT_REAJUSTE_VALOR")]
        public DateTime? dtReajusteValor { get; set; }
    }
}
