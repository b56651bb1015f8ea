/*
 * Maps TBL_ORDEM_PRODUCAO_CUSTO_AGREGADO through LINQ to SQL attributes and implements
 * IEntidadeBase. Each row, keyed by CD_CUSTO, is a described cost with an observation, user and
 * date stamps, and two account codes.
 */
using System.Data.Linq.Mapping;
using System;

namespace Mivorio.Empresarial.Entities.Estoque.Industrias
{
    [Table(Name = "TBL_ORDEM_PRODUCAO_CUSTO_AGREGADO")]
    public class OrdemProducaoCustoAgregado : IEntidadeBase
    {
        [Column(Name = "CD_CUSTO", IsPrimaryKey = true)]
        public int Codigo { get; set; }

        [Column(Name = "DS_CUSTO")]
        public string DescricaoCusto { get; set; }

        [Column(Name = "DS_OBS")]
        public string Observacao { get; set; }

        [Column(Name = "CD_USUARIO")]
        public int CodigoUsuario { get; set; }

        [Column(Name = "CD_USUARIOAT")]
        public int CodigoUsuarioAtualizou { get; set; }

        [Column(Name = "DT_CADASTRO")]
        public DateTime DataCadastro { get; set; }

        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime DataAtualizacao { get; set; }

        /// <summary>
        /// Both account codes are nullable, so a cost row may leave the debit account, the credit
        /// account or both unset.
        /// </summary>
        [Column(Name = "CD_CONTA_CONTABIL_DEBITO")]
        public int? CodigoContaContabilDebito { get; set; }

        [Column(Name = "CD_CONTA_CONTABIL_CREDITO")]
        public int? CodigoContaContabilCredito { get; set; }
    }
}
