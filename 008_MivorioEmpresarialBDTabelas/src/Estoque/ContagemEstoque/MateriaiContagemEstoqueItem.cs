/*
 * Maps each row of TBL_MATERIAIS_CONTAGEM_ESTOQUE_ITENS to a LinqToDB entity with one property per
 * column and a composite key on CD_LANCAMENTO and CD_ITEM.
 */
using LinqToDB;
using LinqToDB.Mapping;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.Utilitarios.Enums;
using System;
using System.ComponentModel.DataAnnotations;
using Faturamento = Mivorio.Empresarial.Utilitarios.Enums.Faturamento;

namespace Mivorio.Empresarial.BD.Tabelas.Estoque.ContagemEstoque
{
    [Table(Name = "TBL_MATERIAIS_CONTAGEM_ESTOQUE_ITENS")]
    public class MateriaiContagemEstoqueItem : TabelaBase
    {
        [Column("CD_LANCAMENTO", IsPrimaryKey = true)]
        public int CodigoLancamento { get; set; }

        [Column("CD_ITEM", IsPrimaryKey = true)]
        public int CodigoItem { get; set; }

        /// <summary>
        /// The database generates this value and inserts leave it out, yet it is not a key column,
        /// so entity updates and deletes find rows by CD_LANCAMENTO plus CD_ITEM.
        /// </summary>
        [Column("CD_ID", IsIdentity = true)]
        public int CodigoId { get; set; } 

        [Column("CD_MATERIAL")]
        public int CodigoMaterial { get; set; }

        /// <summary>
        /// Defaults to an empty string, so an item created without a description is inserted with
        /// '' rather than NULL.
        /// </summary>
        [Column("DS_MATERIAL")]
        public string DescricaoMaterial { get; set; } = String.Empty;

        [Column("CD_LOTE")]
        public int? CodigoLote { get; set; }

        [Column("DS_OBS")]
        public string DescricaoObs { get; set; }

        /// <summary>
        /// The counted quantity, the stock quantity and the current stock are separate decimal
        /// columns; the mapping stores each one as given and computes no difference between them.
        /// </summary>
        [Column("NR_QUANTIDADE_CONTAGEM")]
        public decimal NumeroQuantidadeContagem { get; set; }

        [Column("NR_QUANTIDADE_ESTOQUE")]
        public decimal NumeroQuantidadeEstoque { get; set; }

        [Column("NR_ESTOQUE_ATUAL")]
        public decimal NumeroEstoqueAtual { get; set; }

        [Column("VL_CUSTO")]
        public decimal ValorCusto { get; set; }

        [Column("CD_UNIDADE_CONVERSAO")]
        public int? CodigoUnidadeConversao { get; set; }

        [Column("NR_QUANTIDADE_CONVERTIDA")]
        public decimal NumeroQuantidadeConvertida { get; set; }

        [Column("CD_ALMOXARIFADO")]
        public int? CodigoAlmoxarifado { get; set; }
    }
}
