/*
 * Holds the header of a PDV sale as a LINQ to SQL entity on TBL_PDV, keyed by CD_PDV, and exposes
 * it through ILancamentoFiscal. Rows in TBL_PDV_ITENS and TBL_PDV_FORMAS_PAGAMENTO_MULTIPLAS point
 * back to it through their own CD_PDV columns. Properties with a Column attribute are persisted.
 * Those tagged Campo(Ignorar = true) have no column, so the tax totals, document links, Itens and
 * record dates keep their defaults after a load and hold only what is assigned in memory.
 */
using System.Collections.Generic;
using Mivorio.Empresarial.Entities.Faturamento;
using System.Data.Linq.Mapping;
using System;
using Mivorio.Empresarial.Utilitarios.Enums.Faturamento;

namespace Mivorio.Empresarial.Entities.PDV
{
    [Table(Name = "TBL_PDV")]
	public class Pdv : ILancamentoFiscal
	{
        [Column(Name = "CD_PDV", IsPrimaryKey = true)]            
		public int Codigo { get; set; }

        /// <summary>
        /// NumeroCpfCnpj is stored independently of InformouCpfCnpjCupom below, and nothing in this
        /// class keeps the flag and the number in step.
        /// </summary>
        [Column(Name = "NR_CPFCNPJ")]
        public string NumeroCpfCnpj { get; set; }

        [Column(Name = "CD_CLIENTE")]
        public int CodigoEntidade { get; set; }

        [Column(Name = "NR_ITENS")]
        public int QuantidadeItens { get; set; }

        [Column(Name = "NR_TIPO_NFE")]
        public int TipoNfe { get; set; }

        [Column(Name = "VL_SERVICOS")]
        public decimal ValorServicos { get; set; }

        [Column(Name = "VL_MATERIAIS")]
        public decimal ValorMateriais { get; set; }

        [Column(Name = "CD_CARTEIRA")]
        public int CodigoCarteira { get; set; }

        [Column(Name = "DS_OBS")]
        public string DescricaoObservacao { get; set; }

        [Column(Name = "CD_VENDEDOR")]
        public int? CodigoVendedor { get; set; }

        [Column(Name = "CD_FORMA_PAGAMENTO")]
        public int CodigoFormaPagamento { get; set; }

        /// <summary>
        /// CD_SERIE_NF is bound only to CodigoSerie; CodigoSerieNotaFiscal further down has no
        /// column and is not filled from this value here.
        /// </summary>
        [Column(Name = "CD_SERIE_NF")]
        public int? CodigoSerie { get; set; }

        [Mapper.Anotacoes.Base.Campo(Ignorar = true)]
        public decimal ValorRetencoesProdutos { get; set; }

        [Mapper.Anotacoes.Base.Campo(Ignorar = true)]
        public decimal ValorPIS { get; set; }

        [Mapper.Anotacoes.Base.Campo(Ignorar = true)]
        public decimal ValorConfins { get; set; }

        [Mapper.Anotacoes.Base.Campo(Ignorar = true)]
        public int? CodigoTabelaContabil { get; set; }

        /// <summary>
        /// HoraCupomFiscal, HoraLancamento and DataLancamento are not nullable, so an unset value
        /// is DateTime.MinValue, while DataCupomFiscal below can be null.
        /// </summary>
        [Column(Name = "HR_CUPOM_FISCAL")]
        public DateTime HoraCupomFiscal { get; set; }

        [Column(Name = "HR_LANCAMENTO")]
        public DateTime HoraLancamento { get; set; }

        [Column(Name = "DT_LANCAMENTO")]
        public DateTime DataLancamento { get; set; }

        [Column(Name = "CD_IMPRESSORA")]
        public int CodigoImpressora { get; set; }

        [Column(Name = "CD_USUARIO")]
        public int CodigoUsuario { get; set; }

        [Column(Name = "CD_USUARIOAT")]
        public int CodigoUsuarioAtualizou { get; set; }

        /// <summary>
        /// There is no initializer here, unlike PagamentoPdv, so a new Pdv reports
        /// DateTime.MinValue until the value is set.
        /// </summary>
        [Mapper.Anotacoes.Base.Campo(Ignorar = true)]
        public DateTime DataCadastro { get; set; }

        [Mapper.Anotacoes.Base.Campo(Ignorar = true)]
        public DateTime DataAtualizacao { get; set; }

        [Mapper.Anotacoes.Base.Campo(Ignorar = true)]
        public decimal ValorIcmsSubstituicao { get; set; }

        [Mapper.Anotacoes.Base.Campo(Ignorar = true)]
        public decimal ValorIpi { get; set; }

        [Mapper.Anotacoes.Base.Campo(Ignorar = true)]
        public decimal ValorFcpSubstituicao { get; set; }

        [Mapper.Anotacoes.Base.Campo(Ignorar = true)]
        public int CodigoItemEntrega { get; set; }

        [Mapper.Anotacoes.Base.Campo(Ignorar = true)]
        public int? CodigoTipoDocumento { get; set; }

        [Mapper.Anotacoes.Base.Campo(Ignorar = true)]
        public decimal PercentualDesconto { get; set; }

        [Mapper.Anotacoes.Base.Campo(Ignorar = true)]
        public int CodigoStatusSituacao { get; set; }

        [Column(Name = "CD_EMPRESA")]
        public int CodigoEmpresa { get; set; }

        [Column(Name = "CD_FILIAL")]
        public int CodigoFilial { get; set; }

        [Column(Name = "CD_FRETE")]
        public int CodigoFrete { get; set; }

        /// <summary>
        /// Status is typed as the EStatusLancamento enum, so the mapping converts the CD_STATUS
        /// value to and from that enum.
        /// </summary>
        [Column(Name = "CD_STATUS")]
        public EStatusLancamento Status { get; set; }

        [Column(Name = "CD_INDICADOR_PRESENCA")]
        public int CodigoIndicadorPresenca { get; set; }

        [Column(Name = "CD_TRANSPORTADOR")]
        public int CodigoTransportador { get; set; }
		
        [Mapper.Anotacoes.Base.Campo(Ignorar = true)]
        public string NumeroDocumento { get; set; }
	
	    [Mapper.Anotacoes.Base.Campo(Ignorar = true)]
        public string Observacao { get; set; }
		
        [Column(Name = "VL_DESCONTO")]
        public decimal ValorDesconto { get; set; }
		
        /// <summary>
        /// This is the sale-level VL_TROCO; each payment row has its own VL_TROCO, and nothing here
        /// totals those values.
        /// </summary>
        [Column(Name = "VL_TROCO")]
        public decimal ValorTroco { get; set; }

        /// <summary>
        /// The list is typed by the IItemEstoqueLancamento interface, which PdvItens implements, so
        /// it can hold loaded item rows. It has no column and no initializer, so it stays null
        /// until assigned.
        /// </summary>
        [Mapper.Anotacoes.Base.Campo(Ignorar = true)]
        public List<IItemEstoqueLancamento> Itens { get; set; }

        [Mapper.Anotacoes.Base.Campo(Ignorar = true)]
        public DateTime? DataEmissao { get; set; }

        /// <summary>
        /// Valor carries VL_TOTAL_CUPOM as a stored figure; this class does not compute it from
        /// Itens, ValorDesconto or ValorFrete.
        /// </summary>
        [Column(Name = "VL_TOTAL_CUPOM")]
        public decimal Valor { get; set; }

        [Column(Name = "VL_FRETE")]
        public decimal ValorFrete { get; set; }

        [Column(Name = "NR_CHAVE_NFE")]
        public string NumeroChaveNfe { get; set; }		

        [Mapper.Anotacoes.Base.Campo(Ignorar = true)]
        public int? CodigoPedido { get; set; }

        [Mapper.Anotacoes.Base.Campo(Ignorar = true)]
        public int? CodigoOrdemServico { get; set; }

        [Mapper.Anotacoes.Base.Campo(Ignorar = true)]
        public int? CodigoOrcamento { get; set; }

        [Mapper.Anotacoes.Base.Campo(Ignorar = true)]
        public int? CodigoSerieNotaFiscal { get; set; }

        [Column(Name = "NR_CUPOM_FISCAL")]
        public int? NumeroCupomFiscal { get; set; }

        [Column(Name = "DT_CUPOM_FISCAL")]
        public DateTime? DataCupomFiscal { get; set; }

        [Mapper.Anotacoes.Base.Campo(Ignorar = true)]
        public OrigemPagamento OrigemLancamento { get; set; }

		[Column(Name = "X_INFORMOU_CPFCNPJ_CUPOM")]
        public bool InformouCpfCnpjCupom { get; set; }
    }
}
