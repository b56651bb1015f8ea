using System;
using System.Collections.Generic;
using LinqToDB.Mapping;
using Mivorio.Empresarial.BD.Enumeradores;
using Mivorio.Empresarial.Entities.Faturamento;
using Mivorio.Empresarial.Entities.Faturamento.Enumeradores;

namespace Mivorio.Empresarial.BD.Tabelas
{
    /// <summary>
    /// "Classe" referente à table TBL_NOTAS_EMITIDAS. A mesma representa uma tabela do banco, e cada
    /// propriedade representa uma coluna.
    /// </summary>
    [Table(Name = "TBL_NOTAS_EMITIDAS")]
    public class OutrasNotas : TabelaBase, ILancamentoFiscal, Ifiltros, ILancamentoImpostosCompleto
    {
        #region Propriedades

        /// <summary>
        /// Campo que serve de "Identificador Universal" do objeto.
        /// </summary>
        [Column(Name = "CD_NOTA", IsPrimaryKey = true)]
        public int Codigo { get; set; }

        /// <summary>
        /// Identifica o tipo da nota
        /// 16 = Venda PJ DP TT
        /// </summary>
        [Column(Name = "CD_TIPODOCUMENTO")]
        public int? CodigoTipoDocumento { get; set; }

        /// <summary>
        /// Código da transferência do produtor.
        /// </summary>
        [Column(Name = "CD_TRANSFERENCIA_PRODUTOR")]
        public int? CodigoTransferenciaProdutor { get; set; }

        /// <summary>
        /// Código da Carteira.
        /// </summary>
        [Column(Name = "CD_CARTEIRA")]
        public int CodigoCarteira { get; set; }

        /// <summary>
        /// Data do lançamento.
        /// </summary>
        [Column(Name = "DT_LANCAMENTO")]
        public DateTime DataLancamento { get; set; }

        /// <summary>
        /// Código do frete.
        /// </summary>
        [Column(Name = "CD_FRETE")]
        public int CodigoFrete { get; set; }

        /// <summary>
        /// Código do veículo.
        /// </summary>
        [Column(Name = "CD_VEICULO")]
        public int? CodigoVeiculo { get; set; }

        /// <summary>
        /// Código do cereal.
        /// </summary>
        [Column(Name = "CD_CEREAIS")]
        public int? CodigoCereal { get; set; }

        /// <summary>
        /// Código do status do lançamento.
        /// </summary>
        [Column(Name = "CD_STATUS")]
        public StatusLancamento Status { get; set; }

        /// <summary>
        /// Código que identifica qual é o status da nota na NFE.
        /// (0 = não foi emitida a nota no SEFAZ; 2 = emitida ou recebida e aguardando transmissão; 4 = cancelada aguardando transmissão).
        /// </summary>
        [Column(Name = "CD_STATUS_NFE")]
        public int StatusNfe { get; set; }

        /// <summary>
        /// Código da forma de pagamento.
        /// </summary>
        [Column(Name = "CD_FORMA_PAGAMENTO")]
        public int CodigoFormaPagamento { get; set; }

        /// <summary>
        /// Código da empresa.
        /// </summary>
        [Column(Name = "CD_EMPRESA")]
        public int CodigoEmpresa { get; set; }

        /// <summary>
        /// Código do transportador.
        /// </summary>
        [Column(Name = "CD_TRANSPORTADOR")]
        public int? CodigoTransportador { get; set; }

        /// <summary>
        /// Código da filial.
        /// </summary>
        [Column(Name = "CD_FILIAL")]
        public int CodigoFilial { get; set; }

        /// <summary>
        /// Código da Entidade.
        /// </summary>
        [Column(Name = "CD_ENTIDADE")]
        public int CodigoEntidade { get; set; }

        /// <summary>
        /// Data da emissão.
        /// </summary>
        [Column(Name = "DT_EMISSAO")]
        public DateTime? DataEmissao { get; set; }

        /// <summary>
        /// Número do documento.
        /// </summary>
        [Column(Name = "NR_DOCUMENTO")]
        public string NumeroDocumento { get; set; }

        /// <summary>
        /// Valor de royaltie.
        /// </summary>
        [Column(Name = "VL_ROYALTIE")]
        public decimal ValorRoyaltie { get; set; }

        /// <summary>
        /// Valor de senar.
        /// </summary>
        [Column(Name = "VL_SENAR")]
        public decimal ValorSenar { get; set; }

        /// <summary>
        /// Quantidade movimentada.
        /// </summary>
        [Column(Name = "NR_QUANTIDADE")]
        public decimal Quantidade { get; set; }

        /// <summary>
        /// Valor de funrural.
        /// </summary>
        [Column(Name = "VL_FUNRURAL")]
        public decimal ValorFunrural { get; set; }

        /// <summary>
        /// Valor total.
        /// </summary>
        [Column(Name = "VL_TOTAL")]
        public decimal Valor { get; set; }

        /// <summary>
        /// Valor de frete.
        /// </summary>
        [Column(Name = "VL_FRETE")]
        public decimal ValorFrete{ get; set; }

        /// <summary>
        /// Código do vendedor.
        /// </summary>
        [Column(Name = "CD_VENDEDOR")]
        public int? CodigoVendedor { get; set; }

        /// <summary>
        /// Observação.
        /// </summary>
        [Column(Name = "DS_OBS")]
        public string Observacao { get; set; }

        /// <summary>
        /// Código do usuário responsável por cadastrar o lançamento.
        /// </summary>
        [Column(Name = "CD_USUARIO")]
        public int CodigoUsuarioCadastrou { get; set; }

        /// <summary>
        /// Código do usuário responsável pela atualização do lançamento.
        /// </summary>
        [Column(Name = "CD_USUARIOAT")]
        public int CodigoUsuarioAtualizo { get; set; }

        /// <summary>
        /// Código da tabela contábil.
        /// </summary>
        [Column(Name = "CD_TABELA_CONTABIL")]
        public int? CodigoTabelaContabil { get; set; }

        /// <summary>
        /// Código da série da nota fiscal.
        /// </summary>
        [Column(Name = "CD_SERIE_NF")]
        public int? CodigoSerieNotaFiscal { get; set; }

        /// <summary>
        /// Valor total dos produtos.
        /// </summary>
        [Column(Name = "VL_PRODUTOS")]
        public decimal ValorMateriais { get; set; }

        /// <summary>
        /// Valor total dos serviços.
        /// </summary>
        [Column(Name = "VL_SERVICOS")]
        public decimal ValorServicos { get; set; }

        /// <summary>
        /// Valor total de desconto.
        /// </summary>
        [Column(Name = "VL_DESCONTO")]
        public decimal ValorDesconto { get; set; }

        /// <summary>
        /// Valor total retido de imposto.
        /// </summary>
        [Column(Name = "VL_IMPOSTO_RETIDO_PRODUTOS")]
        public decimal ValorRetencoesProdutos { get; set; }

        /// <summary>
        /// Valor de PIS.
        /// </summary>
        [Column(Name = "VL_PIS")]
        public decimal ValorPIS { get; set; }

        /// <summary>
        /// Valor de COFINS.
        /// </summary>
        [Column(Name = "VL_COFINS")]
        public decimal ValorConfins { get; set; }

        /// <summary>
        /// Marca.
        /// </summary>
        [Column(Name = "DS_MARCA")]
        public string Marca { get; set; }

        /// <summary>
        /// Espécie.
        /// </summary>
        [Column(Name = "DS_ESPECIE")]
        public string Especie { get; set; }

        /// <summary>
        /// Valor do peso líquido.
        /// </summary>
        [Column(Name = "NR_PESO_LIQUIDO")]
        public decimal ValorPesoLiquido { get; set; }

        /// <summary>
        /// Valor do peso bruto.
        /// </summary>
        [Column(Name = "NR_PESO_BRUTO")]
        public decimal ValorPesoBruto { get; set; }

        /// <summary>
        /// Valor de iccms subst.
        /// </summary>
        [Column(Name = "VL_ICMS_SUBST")]
        public decimal ValorIcmsSubstituicao { get; set; }

        /// <summary>
        /// Valor de IPI.
        /// </summary>
        [Column(Name = "VL_IPI")]
        public decimal ValorIpi { get; set; }

        /// <summary>
        /// Valor do FCP subst.
        /// </summary>
        [Column(Name = "VL_FCP_ST")]
        public decimal ValorFcpSubstituicao { get; set; }

        /// <summary>
        /// Código da unidade produtiva.
        /// </summary>
        [Column(Name = "CD_UNIDADE_PRODUTIVA")]
        public int? CodigoUnidadeProdutiva { get; set; }

        /// <summary>
        /// Valor da base do IPI.
        /// </summary>
        [Column(Name = "VL_BASE_IPI")]
        public decimal ValorBaseIpi { get; set; }

        /// <summary>
        /// Valo da base do funrural.
        /// </summary>
        [Column(Name = "VL_BASE_FUNRURAL")]
        public decimal ValorBaseFunrural { get; set; }

        /// <summary>
        /// Código do sintegra.
        /// </summary>
        [Column(Name = "CD_SINTEGRA")]
        public int? CodigoSintegra { get; set; }

        /// <summary>
        /// Número da chave da NFE.
        /// </summary>
        [Column(Name = "NR_CHAVE_NFE")]
        public string NumeroChaveNfe { get; set; }

        /// <summary>
        /// Valor de seguro.
        /// </summary>
        [Column(Name = "VL_SEGURO")]
        public decimal ValorSeguro { get; set; }

        /// <summary>
        /// Outras despesas acessórias.
        /// </summary>
        [Column(Name = "VL_OUTRAS")]
        public decimal ValorOutras { get; set;}

        /// <summary>
        /// Código observação
        /// </summary>
        [Column(Name = "CD_MENSAGEM")]
        public int? CodigoObservacao { get; set; }

        /// <summary>
        /// Identificador da tabela TBL_ENTREGAS_TERMINAIS, de qual destino foi definido o endereço de entrega.
        /// </summary>
        [Column(Name = "NR_ITEM_ENDERECO_ENTREGA_NF")]
        public int CodigoItemEntrega { get; set; }

        /// <summary>
        /// Percentual de desconto (valor do desconto / valor da nota)
        /// </summary>
        [Column(SkipOnEntityFetch = true, SkipOnInsert = true, SkipOnUpdate = true)]
        public decimal PercentualDesconto { get; set; }

        /// <summary>
        /// Código do status atual do lançamento.
        /// </summary>
        [Column(SkipOnEntityFetch = true, SkipOnInsert = true, SkipOnUpdate = true)]
        public int CodigoStatusSituacao { get; set; }

        /// <summary>
        /// Itens da "Nota".
        /// </summary>
        [Column(SkipOnEntityFetch = true, SkipOnInsert = true, SkipOnUpdate = true)]
        public List<IItemEstoqueLancamento> Itens { get; set; }
        #endregion
    }
}
