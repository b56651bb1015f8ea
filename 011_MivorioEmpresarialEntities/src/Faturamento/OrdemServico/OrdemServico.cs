/*
 * Maps a service-order header from TBL_ORDEM_SERVICO and implements the lancamento, carteira,
 * entidade, movimentacao and entrega interfaces, so it can be passed wherever those are expected.
 * It stores material, service, discount and freight totals side by side, and none of them is
 * computed from the others here. Itens, CodigoStatusSituacao and OrigemLancamento have no Column
 * attribute, so LINQ to SQL neither loads nor saves them.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq.Mapping;
using Mivorio.Empresarial.Utilitarios.Enums.Faturamento;
using Mivorio.Mapper.Anotacoes.Base;

namespace Mivorio.Empresarial.Entities.Faturamento.OrdemServico
{
    [Table(Name = "TBL_ORDEM_SERVICO")]
    public class OrdemServico : IEntidadeBase, ILancamentoCompleto, ILancamento, ILancamentoCarteira, ILancamentoEntidade, ILancamentoBase, IMovimentacao, ILancamentoEntrega
    {
        [Column(Name = "CD_ORDEM", IsPrimaryKey = true)]
        public int Codigo { get; set; }

        [Column(Name = "CD_STATUS")]
        public EStatusLancamento Status { get; set; }

        [Column(Name = "CD_EMPRESA")]
        public int CodigoEmpresa { get; set; }

        [Column(Name = "CD_FILIAL")]
        public int CodigoFilial { get; set; }

        /// <summary>
        /// CodigoEntidade is read from CD_CLIENTE, so the entity code seen through the interfaces
        /// is this table's customer column.
        /// </summary>
        [Column(Name = "CD_CLIENTE")]
        public int CodigoEntidade { get; set; }


        [Column(Name = "DT_EMISSAO")]
        public DateTime? DataEmissao { get; set; }

        [Column(Name = "DT_ENTREGA")]
        public DateTime? DataEntrega { get; set; }

        /// <summary>
        /// NumeroDocumento maps the same CD_ORDEM column as Codigo, so it exposes the primary key
        /// as a string.
        /// </summary>
        [Column(Name = "CD_ORDEM")]
        public string NumeroDocumento { get; set; }

        [Column(Name = "VL_TOTAL")]
        public decimal Valor { get; set; }

        [Column(Name = "VL_FRETE")]
        public decimal ValorFrete { get; set; }

        /// <summary>
        /// Itens has no Column attribute, so LINQ to SQL does not fill it, and it stays null until
        /// code assigns it.
        /// </summary>
        public List<IItemEstoqueLancamento> Itens { get; set; }

        [Column(Name = "CD_VENDEDOR")]
        public int? CodigoVendedor { get; set; }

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

        [Column(Name = "CD_FORMA_PAGAMENTO")]
        public int CodigoFormaPagamento { get; set; }

        [Column(Name = "VL_DESCONTO")]
        public decimal ValorDesconto { get; set; }

        /// <summary>
        /// ValorMateriais is stored in VL_PRODUTOS.
        /// </summary>
        [Column(Name = "VL_PRODUTOS")]
        public decimal ValorMateriais { get; set; }

        /// <summary>
        /// CodigoCarteira is a non-nullable int here, unlike the nullable CodigoCarteira on
        /// PagamentoOrdemServico.
        /// </summary>
        [Column(Name = "CD_CARTEIRA")]
        public int CodigoCarteira { get; set; }

        [Column(Name = "PR_DESCONTO")]
        public decimal PercentualDesconto { get; set; }

        [Column(Name = "VL_SERVICOS")]
        public decimal ValorServicos { get; set; }

        [Column(Name = "VL_DESCONTO_ITEM")]
        public decimal ValorDescontoItens { get; set; }

        [Column(Name = "VL_DESCONTO_SERVICOS")]
        public decimal ValorDescontoServicos { get; set; }

        [Campo(Ignorar = true)]
        public int CodigoStatusSituacao { get; set; }

        [Campo(Ignorar = true)]
        public OrigemPagamento OrigemLancamento { get; set; }
    }
}
