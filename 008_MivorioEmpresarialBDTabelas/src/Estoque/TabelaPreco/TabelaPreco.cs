/*
 * Maps TBL_TABELA_PRECOS for LinqToDB. Each row holds a price table's description, discount and
 * PR_VARIACAO percentages, company and branch, web-order integration flag, active flag and update
 * date.
 */
using LinqToDB.Mapping;
using System;

namespace Mivorio.Empresarial.BD.Tabelas.Estoque.TabelaPreco
{
    [Table(Name = "TBL_TABELA_PRECOS")]
    public class TabelaPreco
    {
        /// <summary>
        /// This key is not SkipOnInsert, so the caller must set Codigo before inserting.
        /// </summary>
        [Column(Name = "CD_TABELA_PRECO", IsPrimaryKey = true)] public int Codigo { get; set; }
        [Column(Name = "DS_TABELA_PRECO")] public string DescricaoTabelaPreco { get; set; }
        [Column(Name = "PR_DESCONTO")] public decimal PercentualDesconto { get; set; }
        [Column(Name = "PR_VARIACAO")] public decimal PercentualAcrescimo { get; set; }
        [Column(Name = "CD_EMPRESA")] public int CodigoEmpresa { get; set; }
        [Column(Name = "CD_FILIAL")] public int CodigoFilial { get; set; }
        [Column(Name = "X_INTEGRACAO_PEDIDO_WEB")] public bool IntegracaoPedidoWeb { get; set; }
        [Column(Name = "DT_ATUALIZACAO")] public DateTime DataAtualizacao { get; set; }
        [Column(Name = "X_ATIVO")] public bool Ativo { get; set; }
        /// <summary>
        /// Selecionar has SkipOnInsert, SkipOnUpdate and SkipOnEntityFetch. Its value is never sent
        /// to or loaded from the database and stays a purely in-memory flag.
        /// </summary>
        [Column(SkipOnInsert = true, SkipOnUpdate = true, SkipOnEntityFetch = true)]
        public bool Selecionar { get; set; }
    }
}
