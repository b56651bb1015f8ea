using System;
using System.Collections.Generic;
using System.Data.Linq.Mapping;
using Mivorio.Empresarial.Entities;
using Mivorio.Empresarial.Entities.Faturamento.Enumeradores;
using Mivorio.Empresarial.Utilitarios.Enums.Faturamento;
using Mivorio.Mapper.Anotacoes.Base;

namespace Mivorio.Empresarial.Entities.Faturamento.OutrasNotas
{
    /// <summary>
    /// Classe que guarda o registro completo de uma Nota Fiscal emitida na sua Empresa.
    /// </summary>
    [Table(Name = "TBL_NOTAS_EMITIDAS")]
    public class OutrasNotas : ILancamentoFiscal
    {
        /// <summary>
        /// Codigo identificador da Nota
        /// </summary>
        [Column(Name = "CD_NOTA", IsPrimaryKey = true)]
        public int Codigo { get; set; }

        /// <summary>
        /// Codigo do Tipo do Documento.
        /// </summary>
        [Column(Name = "CD_TIPODOCUMENTO")]
        public int? CodigoTipoDocumento { get; set; }

        /// <summary>
        /// Codigo da Transferencia de Produtores
        /// </summary>
        [Column(Name = "CD_TRANSFERENCIA_PRODUTOR")]
        public int? CodigoTransferenciaProdutor { get; set; }


        /// <summary>
        /// Codigo da Carteira do lancamento.
        /// </summary>
        [Column(Name = "CD_CARTEIRA")]
        public int CodigoCarteira { get; set; }

        /// <summary>
        /// Codigo da Chave de NFe
        /// </summary>
        [Column(Name = "NR_CHAVE_NFE")]
        public string ChaveNfe { get; set; }

        /// <summary>
        /// Data do Lancamento
        /// </summary>
        [Column(Name = "DT_LANCAMENTO")]
        public DateTime DataLancamento { get; set; }

        /// <summary>
        /// Codigo do Item onde deve ser entregue o material.
        /// </summary>
        [Column(Name = "NR_ITEM_ENDERECO_ENTREGA_NF")]
        public int CodigoItemEntrega { get; set; }

        /// <summary>
        /// Codigo do tipo de Frete.
        /// </summary>
        [Column(Name = "CD_FRETE")]
        public int CodigoFrete { get; set; }

        /// <summary>
        /// Codigo do veiculo usado para fazer a entrega.
        /// </summary>
        [Column(Name = "CD_VEICULO")]
        public int? CodigoVeiculo { get; set; }

        /// <summary>
        /// Codigo do Cereal
        /// </summary>
        [Column(Name = "CD_CEREAIS")]
        public int? CodigoCereal { get; set; }

        /// <summary>
        /// Define o Status atual da Nota.
        /// </summary>
        [Column(Name = "CD_STATUS")]
        public EStatusLancamento Status { get; set; }

        /// <summary>
        /// Codigo do Status da NFe
        /// </summary>
        [Column(Name = "CD_STATUS_NFE")]
        public int StatusNfe { get; set; }

        /// <summary>
        /// Codigo da Forma de Pagamento
        /// </summary>
        [Column(Name = "CD_FORMA_PAGAMENTO")]
        public int CodigoFormaPagamento { get; set; }

        /// <summary>
        /// Codigo da Empresa.
        /// </summary>
        [Column(Name = "CD_EMPRESA")]
        public int CodigoEmpresa { get; set; }

        /// <summary>
        /// Codigo do Pedido
        /// </summary>
        [Column(Name = "CD_PEDIDO")]
        public int? CodigoPedido { get; set; }

        /// <summary>
        /// Codigo do Transportador
        /// </summary>
        [Column(Name = "CD_TRANSPORTADOR")]
        public int? CodigoTransportador { get; set; }

        /// <summary>
        /// Codigo da Filial
        /// </summary>
        [Column(Name = "CD_FILIAL")]
        public int CodigoFilial { get; set; }

        /// <summary>
        /// Codigo da Entidade
        /// </summary>
        [Column(Name = "CD_ENTIDADE")]
        public int CodigoEntidade { get; set; }

        /// <summary>
        /// Data da Emissao da Nota
        /// </summary>
        [Column(Name = "DT_EMISSAO")]
        public DateTime? DataEmissao { get; set; }

        /// <summary>
        /// Numero da Documento da Nota.
        /// </summary>
        [Column(Name = "NR_DOCUMENTO")]
        public string NumeroDocumento { get; set; }

        /// <summary>
        /// Valor de Royalite da Nota
        /// </summary>
        [Column(Name = "VL_ROYALTIE")]
        public decimal ValorRoyaltie { get; set; }

        /// <summary>
        /// Valor do SENAR
        /// </summary>
        [Column(Name = "VL_SENAR")]
        public decimal ValorSenar { get; set; }

        /// <summary>
        /// Valor da Quantidade.
        /// </summary>
        [Column(Name = "NR_QUANTIDADE")]
        public decimal Quantidade { get; set; }

        /// <summary>
        /// Valor do Funrural.
        /// </summary>
        [Column(Name = "VL_FUNRURAL")]
        public decimal ValorFunrural { get; set; }

        /// <summary>
        /// Valor Total
        /// </summary>
        [Column(Name = "VL_TOTAL")]
        public decimal Valor { get; set; }

        /// <summary>
        /// Valor do Frete
        /// </summary>
        [Column(Name = "VL_FRETE")]
        public decimal ValorFrete { get; set; }

        /// <summary>
        /// Lista de Itens do movimento.
        /// </summary>
        public List<IItemEstoqueLancamento> Itens { get; set; }

        /// <summary>
        /// Codigo do Vendedor.
        /// </summary>
        [Column(Name = "CD_VENDEDOR")]
        public int? CodigoVendedor { get; set; }

        /// <summary>
        /// Observação do Lançamento
        /// </summary>
        [Column(Name = "DS_OBS")]
        public string Observacao { get; set; }

        /// <summary>
        /// Codigo do Usuario que criou.
        /// </summary>
        [Column(Name = "CD_USUARIO")]
        public int CodigoUsuario { get; set; }

        /// <summary>
        /// codigo do usuario que atualizou.
        /// </summary>
        [Column(Name = "CD_USUARIOAT")]
        public int CodigoUsuarioAtualizou { get; set; }

        /// <summary>
        /// Data do Cadastro
        /// </summary>
        [Column(Name = "DT_CADASTRO")]
        public DateTime DataCadastro { get; set; }

        /// <summary>
        /// Data da Atualização.
        /// </summary>
        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime DataAtualizacao { get; set; }

        /// <summary>
        /// Codigo da Tabela Contabil
        /// </summary>
        [Column(Name = "CD_TABELA_CONTABIL")]
        public int? CodigoTabelaContabil { get; set; }

        /// <summary>
        /// Codigo da Serie.
        /// </summary>
        [Column(Name = "CD_SERIE_NF")]
        public int? CodigoSerie { get; set; }

        /// <summary>
        /// Valor Material.
        /// </summary>
        [Column(Name = "VL_PRODUTOS")]
        public decimal ValorMateriais { get; set; }

        /// <summary>
        /// Valor Servicos.
        /// </summary>
        [Column(Name = "VL_SERVICOS")]
        public decimal ValorServicos { get; set; }

        /// <summary>
        /// Valor de Desconto
        /// </summary>
        [Column(Name = "VL_DESCONTO")]
        public decimal ValorDesconto { get; set; }

        /// <summary>
        /// Valor dos Impostos Retidos na Fonte
        /// </summary>
        [Column(Name = "VL_IMPOSTO_RETIDO_PRODUTOS")]
        public decimal ValorRetencoesProdutos { get; set; }

        /// <summary>
        /// Valor do PIS
        /// </summary>
        [Column(Name = "VL_PIS")]
        public decimal ValorPIS { get; set; }

        /// <summary>
        /// Valor da Cofins
        /// </summary>
        [Column(Name = "VL_COFINS")]
        public decimal ValorConfins { get; set; }

        /// <summary>
        /// Descrição da Marca.
        /// </summary>
        [Column(Name = "DS_MARCA")]
        public string Marca { get; set; }

        /// <summary>
        /// Descrição da Especie.
        /// </summary>
        [Column(Name = "DS_ESPECIE")]
        public string Especie { get; set; }

        /// <summary>
        /// Peso Liquido.
        /// </summary>
        [Column(Name = "NR_PESO_LIQUIDO")]
        public decimal ValorPesoLiquido { get; set; }

        /// <summary>
        /// Peso Bruto.
        /// </summary>
        [Column(Name = "NR_PESO_BRUTO")]
        public decimal ValorPesoBruto { get; set; }

        /// <summary>
        /// Valor Icms Substituição
        /// </summary>
        [Column(Name = "VL_ICMS_SUBST")]
        public decimal ValorIcmsSubstituicao { get; set; }
        
        /// <summary>
        /// Valor do Ipi
        /// </summary>
        [Column(Name = "VL_IPI")]
        public decimal ValorIpi { get; set; }

        /// <summary>
        /// Valor do FCP-ST
        /// </summary>
        [Column(Name = "VL_FCP_ST")]
        public decimal ValorFcpSubstituicao { get; set; }

        /// <summary>
        /// Production unit the note is linked to, stored in CD_UNIDADE_PRODUTIVA. Null means no
        /// production unit, and unlike the ignored fields below, this one is persisted.
        /// </summary>
        [Column(Name = "CD_UNIDADE_PRODUTIVA")]
        public int? CodigoUnidadeProdutiva { get; set; }

        /// <summary>
        /// Percentual de Desconto
        /// </summary>
        [Campo(Ignorar = true)]
        public decimal PercentualDesconto { get; set; }

        /// <summary>
        /// Codigo do Status Situação referente a Nota Fiscal
        /// </summary>
        [Campo(Ignorar = true)]
        public int CodigoStatusSituacao { get; set; }

        /// <summary>
        /// Codigo da OS
        /// </summary>
        [Campo(Ignorar = true)]
        public int? CodigoOrdemServico { get; set; }

        /// <summary>
        /// Codigo da Nota do Produto Industrializado para não gerar duplicidade, pois a nota do industrializador mão tem preço, 
        /// e referencia somente os itens do produto beneficiado.
        /// </summary>
        [Column(Name = "CD_NOTA_PRODUTO_INDUSTRIALIZADO")]
        public int? CodigoNotaProdutoIndustrializado { get; set; }

        /// <summary>
        /// Define se o lançamento é uma Intermediação Marketplace.
        /// </summary>
        [Column(Name = "X_INTERMEDIADOR_MARKETPLACE")]
        public bool IntermediadorMarketplace { get; set; }

        /// <summary>
        /// Armazena o código da Entidade do Intermediado do Marketplace.
        /// </summary>
        [Column(Name = "CD_ENTIDADE_INTERMEDIADOR")]
        public int? CodigoEntidadeIntermediador { get; set; }

        /// <summary>
        /// Codigo do Orcamento
        /// </summary>
        [Campo(Ignorar = true)]
        public int? CodigoOrcamento { get; set; }

        /// <summary>
        /// Codigo da série da Nota Fiscal
        /// </summary>
        [Campo(Ignorar = true)]
        public int? CodigoSerieNotaFiscal { get; set; }

        /// <summary>
        /// Informa a origem dessa Nota
        /// </summary>
        [Campo(Ignorar = true)]
        public OrigemPagamento OrigemLancamento { get; set; }

        /// <summary>
        /// Finalidade de emissão da NFe 1 - NFe normal 2 - NFe complementar 3 - NFe de ajuste 4 - Devolução/Retorno
        /// </summary>
        [Column(Name = "NR_FINALIDADE_NFE")]
        public int NumeroFinalidadeNFE { get; set; }

        /// <summary>
        /// Finalidade de emissão da NFe 1 - NFe normal 2 - NFe complementar 3 - NFe de ajuste 4 - Devolução/Retorno
        /// </summary>
        [Column(Name = "NR_TIPO_FINALIDADE_NFE")]
        public int TipoFinalidadeNfe { get; set; }

    }
}
