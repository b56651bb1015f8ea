/*
 * Maps one row of TBL_COMPRAS_NOTAFISCAL_ENTRADA, an incoming purchase invoice, to a LinqToDB
 * entity built on TabelaBase. It holds the header values: company, branch, supplier, dates,
 * document number and series, and the totals for goods, discount, freight, insurance, IPI and
 * FUNRURAL. Three associations join it to its item rows and retained item rows through CD_ENTRADA,
 * and to its supplier through CD_FORNECEDOR. DS_SERIE is bound to two properties, and only one of
 * them is written back.
 */
using LinqToDB.Mapping;
using Mivorio.Empresarial.BD.Enumeradores;
using Mivorio.Empresarial.Utilitarios.Enums.Faturamento;
using System;
using System.Collections.Generic;

namespace Mivorio.Empresarial.BD.Tabelas
{
    /// <summary>
    /// Classe para manipulação da tabela TBL_COMPRAS_NOTAFISCAL_ENTRADA
    /// </summary>
    [Table(Name = "TBL_COMPRAS_NOTAFISCAL_ENTRADA")]
    public class NotaCompra : TabelaBase, Ifiltros
    {
        #region Campos/Propriedade
        
        /// <summary>
        /// CD_ENTRADA is the primary key, and the two item associations below join on it.
        /// </summary>
        [Column(Name = "CD_ENTRADA", IsPrimaryKey = true)]
        public int Codigo { get; set; }
        /// <summary>
        /// The status column is read into the EStatusLancamento enum.
        /// </summary>
        [Column(Name = "CD_STATUS")]
        public EStatusLancamento Status { get; set; }
        [Column(Name = "CD_EMPRESA")]
        public int CodigoEmpresa { get; set; }
        [Column(Name = "CD_FILIAL")]
        public int CodigoFilial { get; set; }
        [Column(Name = "CD_TABELA_CONTABIL")]
        public int? CodigoTabelaContabil { get; set; }
        /// <summary>
        /// CD_FORNECEDOR is stored here as CodigoEntidade and is the key that the Entidade
        /// association uses.
        /// </summary>
        [Column(Name = "CD_FORNECEDOR")]
        public int CodigoEntidade { get; set; }
        [Column(Name = "CD_CHAVE_MIVORIO_TRIBUTARIO")]
        public long? CodigoChaveMivorioTributario { get; set; }
        /// <summary>
        /// DataEmissao holds the DT_ENTRADA column, and the DT_EMISSAO column goes to
        /// DataEmissaoDocumento on the next property.
        /// </summary>
        [Column(Name = "DT_ENTRADA")]
        public DateTime? DataEmissao { get; set; }
        [Column(Name = "DT_EMISSAO")]
        public DateTime? DataEmissaoDocumento { get; set; }
        [Column(Name = "CD_NOTA_EMITIDA")]
        public int? CodigoNotaEmitida { get; set; }
        [Column(Name = "CD_ORIGEM_DADOS")]
        public int? CodigoOrigemDados { get; set; }
        [Column(Name = "NR_DOCUMENTO")]
        public string NumeroDocumento { get; set; }
        [Column(Name = "DS_OBS")]
        public string Observacao { get; set; }
        [Column(Name = "VL_TOTAL")]
        public decimal Valor { get; set; }
        [Column(Name = "CD_CARTEIRA")]
        public int CodigoCarteira { get; set; }
        [Column(Name = "CD_FORMA_PAGAMENTO")]
        public int CodigoFormaPagamento { get; set; }
        [Column(Name = "VL_DESCONTO")]
        public decimal ValorDesconto { get; set; }
        [Column(Name = "VL_MATERIAIS")]
        public decimal ValorMateriais { get; set; }
        [Column(Name = "DS_ESPECIE")]
        public string Especie { get; set; }
        [Column(Name = "CD_FRETE")]
        public int CodigoFrete { get; set; }
        [Column(Name = "DS_SERIE")]
        public string Serie { get; set; }
        [Column(Name = "DS_SUBSERIE")]
        public string SubSerie { get; set; }
        [Column(Name = "VL_BASE_IPI")]
        public decimal ValorBaseIpi { get; set; }
        [Column(Name = "Vl_IPI")]
        public decimal ValorIpi { get; set; }
        [Column(Name = "VL_BASE_FUNRURAL")]
        public decimal ValorBaseFunrural { get; set; }
        [Column(Name = "VL_FUNRURAL")]
        public decimal ValorFunrural { get; set; }
        [Column(Name = "NR_CHAVE_NFE")]
        public string ChaveEletronica { get; set; }
        [Column(Name = "VL_FRETENF")]
        public decimal ValorFrete { get; set; }
        [Column(Name = "VL_SEGURO")]
        public decimal ValorSeguro { get; set; }
        [Column(Name = "VL_OUTRAS_DESPESAS")]
        public decimal ValorOutrasDespesas { get; set; }
        [Column(Name = "VL_OUTRAS")]
        public decimal ValorOutras { get; set; }
        [Column(Name = "CD_SINTEGRA")]
        public int CodigoSintegra { get; set; }
        /// <summary>
        /// This second binding of DS_SERIE is skipped on insert and update, so only Serie writes
        /// the column and CodigoSerieNota just returns the same value on reads.
        /// </summary>
        [Column(Name = "DS_SERIE", SkipOnInsert = true, SkipOnUpdate = true)]
        public string CodigoSerieNota { get; set; }

        /// <summary>
        /// CodigoOrdemCompra is int? so an invoice can be stored with no purchase order.
        /// </summary>
        [Column(Name = "CD_ORDEM_COMPRA")]
        public int? CodigoOrdemCompra { get; set; }

        /// <summary>
        /// One-to-many join from Codigo to NotaCompraItens.CodigoEntrada; in LinqToDB the list is
        /// filled only when the query asks for it, for example with LoadWith.
        /// </summary>
        [Association(ThisKey = nameof(Codigo), OtherKey = nameof(NotaCompraItens.CodigoEntrada))]
        public List<NotaCompraItens> NotasComprasItens { get; set; }


        /// <summary>
        /// Joins CodigoEntidade to Entidade.Codigo, giving the supplier row behind CD_FORNECEDOR.
        /// </summary>
        [Association(ThisKey = nameof(CodigoEntidade), OtherKey = nameof(Entidade.Codigo))]
        public Entidade Entidade { get; set; }

        /// <summary>
        /// Joins the retained item rows on the same CD_ENTRADA key as the regular items.
        /// </summary>
        [Association(ThisKey = nameof(Codigo), OtherKey = nameof(NotaCompraItensRetido.CodigoEntrada))]
        public List<NotaCompraItensRetido> NotasComprasItensRetidos { get; set; }
        #endregion


    }
}
