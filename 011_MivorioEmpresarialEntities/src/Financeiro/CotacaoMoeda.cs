/*
 * Maps TBL_FINANCEIRO_MOEDAS_COTACAO through LINQ to SQL. Both CD_MOEDA and DT_COTACAO carry
 * IsPrimaryKey, so the key is the pair: for example, currency 3 may hold one row for each distinct
 * DT_COTACAO value.
 */
using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Financeiro
{
    [Table(Name = "TBL_FINANCEIRO_MOEDAS_COTACAO")]
    public class CotacaoMoeda : IEntidadeBase
    {
        #region Propriedades
        [Column(Name = "CD_MOEDA", IsPrimaryKey=true)]
        public Int32 Codigo { get; set; }

        [Column(Name = "DT_COTACAO", IsPrimaryKey = true)]
        public DateTime DataCotacao { get; set; }

        [Column(Name = "VL_COTACAO")]
        public Decimal ValorCotacao { get; set; }

        [Column(Name = "CD_USUARIO")]
        public Int32 CodigoUsuario { get; set; }

        [Column(Name = "CD_USUARIOAT")]
        public Int32 CodigoUsuarioAtualizou { get; set; }

        [Column(Name = "DT_CADASTRO")]
        public DateTime DataCadastro { get; set; }

        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime DataAtualizacao { get; set; }
        #endregion
    }
}
