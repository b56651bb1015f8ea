/*
 * Maps the header of a purchase entry note stored in TBL_COMPRAS_NOTAFISCAL_ENTRADA for LINQ to
 * SQL. It implements several lancamento, carteira and movimentacao interfaces, so code written
 * against any of them can handle the same object. Properties with a Column attribute are read from
 * and written to that column. Itens and the properties marked Campo(Ignorar = true) have no Column
 * attribute, so they exist only in memory and keep their defaults unless code sets them.
 */
using Mivorio.Empresarial.Utilitarios.Enums.Faturamento;
using Mivorio.Empresarial.Entities.Compras;
using System;
using System.Collections.Generic;
using System.Data.Linq.Mapping;
using Mivorio.Mapper.Anotacoes.Base;

namespace Mivorio.Empresarial.Entities.Faturamento.NotaCompra
{
    [Table(Name = "TBL_COMPRAS_NOTAFISCAL_ENTRADA")]
    public class NotaCompra : IEntidadeBase, ILancamento, ILancamentoCarteira, ILancamentoEntidade, ILancamentoBase, IMovimentacao
    {

        #region Propriedades

        [Column(Name = "CD_ENTRADA", IsPrimaryKey = true)]
        public Int32 Codigo { get; set; }

        [Column(Name = "CD_STATUS")]
        public EStatusLancamento Status { get; set; }

        [Column(Name = "CD_EMPRESA")]
        public Int32 CodigoEmpresa { get; set; }

        [Column(Name = "CD_FILIAL")]
        public Int32 CodigoFilial { get; set; }

        /// <summary>
        /// Nullable columns: a database NULL reads back as null here and in DataEmissao.
        /// </summary>
        [Column(Name = "CD_TABELA_CONTABIL")]
        public Int32? CodigoTabelaContabil { get; set; }

        [Column(Name = "CD_FORNECEDOR")]
        public Int32 CodigoEntidade { get; set; }

        [Column(Name = "DT_EMISSAO")]
        public DateTime? DataEmissao { get; set; }

        [Column(Name = "DT_ENTRADA")]
        public DateTime DataEntrada { get; set; }

        [Column(Name = "NR_DOCUMENTO")]
        public String NumeroDocumento { get; set; }

        [Column(Name = "DS_OBS")]
        public String Observacao { get; set; }

        [Column(Name = "VL_TOTAL")]
        public Decimal Valor { get; set; }

        /// <summary>
        /// Has no Column attribute, so the item list is neither loaded nor saved with the header
        /// row and stays null until assigned.
        /// </summary>
        public List<IItemEstoqueLancamento> Itens { get; set; }

        [Column(Name = "CD_USUARIO")]
        public Int32 CodigoUsuario { get; set; }

        [Column(Name = "CD_USUARIOAT")]
        public Int32 CodigoUsuarioAtualizou { get; set; }

        [Column(Name = "DT_CADASTRO")]
        public DateTime DataCadastro { get; set; }

        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime DataAtualizacao { get; set; }

        /// <summary>
        /// Bound to the same CD_FORNECEDOR column as CodigoEntidade.
        /// </summary>
        [Column(Name= "CD_FORNECEDOR")]
        public Int32 CodigoFornecedor { get; set; }

        [Column(Name = "CD_CARTEIRA")]
        public Int32 CodigoCarteira { get; set; }

        [Column(Name= "CD_FORMA_PAGAMENTO")]
        public Int32 CodigoFormaPagamento { get; set; }

        [Column(Name= "VL_DESCONTO")]
        public Decimal ValorDesconto { get; set; }

        [Column(Name= "VL_MATERIAIS")]
        public Decimal ValorMateriais { get; set; }

        /// <summary>
        /// PercentualDesconto, ValorServicos and OrigemLancamento have no Column attribute, so LINQ
        /// to SQL does not persist them with the row.
        /// </summary>
        [Campo(Ignorar = true)]
        public Decimal PercentualDesconto { get; set; }

        [Campo(Ignorar = true)]
        public Decimal ValorServicos{ get; set; }

        [Column(Name = "CD_ORDEM_COMPRA")]
        public int? CodigoOrdemCompra { get; set; }

        [Campo(Ignorar = true)]
        public OrigemPagamento OrigemLancamento { get; set; }

        #endregion Propriedades

    }
}
