/*
 * Plain data holders with no mapping attributes, used by the Mercos integration. Local records
 * carry int codes, while most ids on the Mercos or API side are long, as with
 * CodigoPedidoEmpresarial beside CodigoPedidoMercus. The classes cover order links, price table
 * items, order billing, ICMS-ST data per material, removed materials, material images and
 * receivable installments.
 */
using System;

namespace Mivorio.Empresarial.BD.Tabelas.MercosMobile
{
    /// <summary>
    /// Pairs an order's local int code with its number as text and its long id on the Mercos side.
    /// </summary>
    public class PedidoIntegracaoMercos
    {
        public int CodigoPedidoEmpresarial { get; set; }

        public string DescricaoNumeroPedidoMercus { get; set; }

        public long CodigoPedidoMercus { get; set; }
    }


    public class DadosTabelaPrecoItem
    {
        public int CodigoTabelaPreco { get; set; }
        public int CodigoItem { get; set; }
        public int CodigoMaterial { get; set; }
        public int CodigoUsuario { get; set; }
        public int CodigoUsuarioAtualizou { get; set; }
        public DateTime DataCadastro { get; set; }
        public DateTime DataAtualizacao { get; set; }
        public decimal ValorUnitario { get; set; }
        public string DescricaoMaterial { get; set; }
        public string DescricaoUnidadeMedida { get; set; }
        public decimal ValorCusto { get; set; }
        public decimal ValorMargem { get; set; }
        public decimal PencentualComissao { get; set; }
        public decimal ValorBaseTabela { get; set; }
        public decimal ValorMinimo { get; set; }
        public decimal PercentualLucroEstimado { get; set; }
        public decimal PercentualLucroMinimoEstimado { get; set; }
        /// <summary>
        /// Both discounts are strings, not decimals, so any numeric use needs parsing by the
        /// consumer.
        /// </summary>
        public string DescontoAdicional { get; set; }
        public string DescontoPromocional { get; set; }
        public int CodigoFormaPagamento { get; set; }

        public int Codigo { get; set; }
        /// <summary>
        /// Long id of the price table on the API side, beside the local int CodigoTabelaPreco.
        /// </summary>
        public long CodigoTabelaPrecoApi { get; set; }
    }

    public class DadosFaturamentoPedidoMercos
    {
        public long CodigoPedidoMercos { get; set; }

        public int CodigoPedidoEmpresarial { get; set; }

        public int CodigoStatusPedidoEmpresarial { get; set; }

        public decimal ValorPedidoFaturado { get; set; }

        public DateTime DataFaturamentoPedido { get; set; }

        public string NumeroNotaFiscalVinculadoPedido { get; set; }

        public string InformacoesAdicionais { get; set; }
    }


    public class DadosIcmsStMercosMobile
    {
        public int CodigoMaterial { get; set; }

        public string CodigoNcm { get; set; }

        /// <summary>
        /// Nullable, so a material without a stock nature code can still be carried.
        /// </summary>
        public int? CodigoNaturezaEstoque { get; set; }

        public int CodigoGradeTributaria { get; set; }

        public string DescricaoClassificacao { get; set; }

        public string DescricaoEstado { get; set; }

        public decimal ValorMva { get; set; }

        public decimal AliquotaIcms { get; set; }

        public decimal AliquotaIcmsSt { get; set; }

        public DateTime DataAtualizacaoMaterial { get; set; }

        public DateTime DataAtualizacaoGrade { get; set; }

        public DateTime DataAtualizacaoGradeItem { get; set; }

        /// <summary>
        /// Get-only with an initializer: every instance reports "MVA", and no setter exists to
        /// assign another value.
        /// </summary>
        public string DescricaoTipoSt { get; } = "MVA";

        /// <summary>
        /// Likewise fixed at 0.00 for every instance.
        /// </summary>
        public decimal ValorPmc { get; } = 0.00M;
    }


    public class DadosMateriaiIntegradoMercosExcluido
    {
        public long CodigoIntegracao { get; set; }

        public int CodigoEmpresa { get; set; }

        public int CodigoFilial { get; set; }

        public int CodigoMaterial { get; set; }

        /// <summary>
        /// Nullable, so a material with no id on the API side can still be listed.
        /// </summary>
        public long? CodigoMaterialApi { get; set; }

        public int? CodigoCategoria { get; set; }

        public bool Ativo { get; set; }

        public DateTime DataIntegracao { get; set; }

        public string NomeProduto { get; set; }
    }


    public class DadosMaterialImagemIntegracaoMercos
    {
        /// <summary>
        /// Codigo do material na tabela TBL_MATERIAS
        /// </summary>
        public int CodigoMaterial { get; set; }

        /// <summary>
        /// Titulo da imagem na api, conhecido como codigo material mercos.
        /// </summary>
        public int CodigoMaterialMercos { get; set; }

        /// <summary>
        /// CodigoImagem and the two later dates are nullable, so a missing image or a missing
        /// earlier integration can be null rather than a placeholder value.
        /// </summary>
        public int? CodigoImagem { get; set; }

        public string ImagemBase64 { get; set; }

        public string UrlImagem { get; set; }

        public bool ImagemPrincipal { get; set; }

        public DateTime DataAtualizacaoMaterial { get; set; }

        public DateTime? DataAtualizacaoImagem { get; set; }

        public DateTime? DataIntegracaoMercos { get; set; }
    }

    public class DadosRetornarTitulosAReceberMercos
    {
        public int CodigoParcela { get; set; }

        public int CodigoTituloReceber { get; set; }

        public int CodigoEntidade { get; set; }

        public int NumeroParcela { get; set; }

        /// <summary>
        /// Raw bytes of the boleto PDF for this installment.
        /// </summary>
        public byte[] PdfBoleto { get; set; }

        public DateTime DataAtualizacao { get; set; }

        public int Codigo { get; set; }

        public string NumeroDocumento { get; set; }

        public DateTime DataVencimento { get; set; }

        public decimal Valor { get; set; }

        public string Observacao { get; set; }

        public decimal ValorSaldo { get; set; }

        /// <summary>
        /// Both nullable, so installments with no write-off or payment date keep null.
        /// </summary>
        public DateTime? DataAtualizacaoBaixa { get; set; }

        public DateTime? DataPagamento { get; set; }

        public int? CodigoLancamentoAgrupado { get; set; }

        /// <summary>
        /// Goes with CodigoLancamentoAgrupado, the nullable code of the grouped entry.
        /// </summary>
        public bool IsBoletoAgrupado { get; set; }

        public bool IsExcluirTitulo { get; set; }

        /// <summary>
        /// Reference to this installment's integration row from the finance tables, carried beside
        /// the flat fields above.
        /// </summary>
        public Tabelas.Finaceiro.TitulosAReceberParcelasIntegracoesApi ParcelaIntegracaoApi { get; set; }
    }
}
