/*
 * Maps rows of TBL_ORDEM_SERVICO_ITENS, one per item of a service order, identified by the pair of
 * order code and item number. Besides audit users and dates, each row carries the material, unit,
 * quantity, unit and total values and their _MOEDA counterparts, plus discount, surcharge,
 * commission and freight figures. It also holds per-stage records for cleaning, initial
 * inspection, scraping and NDI. Nullable properties mark the columns a row may leave NULL, which
 * include every stage operator, date and time column.
 */
using System;
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas.Faturamento.Ordem_de_Servico
{
    [Table(Name = "TBL_ORDEM_SERVICO_ITENS")]
    public class OrdemServicoItem
    {
        /// <summary>
        /// CD_ORDEM and CD_ITEM together form the declared key, so key-based updates and deletes
        /// affect a single item of the order.
        /// </summary>
        [Column(Name = "CD_ORDEM", IsPrimaryKey = true, PrimaryKeyOrder = 0)]
        public int CodigoOrdem { get; set; }
        /// <summary>
        /// PrimaryKeyOrder 1 puts CD_ITEM second, after CD_ORDEM, wherever LinqToDB lists the key
        /// columns, such as the WHERE clause of an entity update.
        /// </summary>
        [Column(Name = "CD_ITEM", IsPrimaryKey = true, PrimaryKeyOrder = 1)]
        public int CodigoItem { get; set; }

        /// <summary>
        /// None of the audit columns carry Skip flags, so an entity Update also rewrites CD_USUARIO
        /// and DT_CADASTRO with whatever the object holds.
        /// </summary>
        [Column(Name = "CD_USUARIO")]
        public int CodigoUsuarioCadastrou { get; set; }

        [Column(Name = "CD_USUARIOAT")]
        public int CodigoUsuarioAtualizo { get; set; }

        [Column(Name = "DT_CADASTRO")]
        public DateTime DataCadastro { get; set; }

        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime DataAtualizacao { get; set; }

        [Column(Name = "CD_MATERIAL")]
        public int CodigoMaterial { get; set; }

        [Column(Name = "DS_MATERIAL")]
        public string DescricaoMaterial { get; set; }

        [Column(Name = "DS_UNIDADE")]
        public string DescricaoUnidade { get; set; }

        [Column(Name = "NR_QUANTIDADE")]
        public decimal NumeroQuantidade { get; set; }

        [Column(Name = "VL_UNITARIO")]
        public decimal ValorUnitario { get; set; }

        [Column(Name = "VL_TOTAL")]
        public decimal ValorTotal { get; set; }

        /// <summary>
        /// CD_ID is an ordinary column here and not part of the key, so key-based operations ignore
        /// it and match rows only by order and item.
        /// </summary>
        [Column(Name = "CD_ID")]
        public int Codigo { get; set; }

        [Column(Name = "CD_TECNICO")]
        public int CodigoTecnico { get; set; }

        /// <summary>
        /// This date is nullable, so an item without a delivery date keeps NULL instead of a
        /// default DateTime.
        /// </summary>
        [Column(Name = "DT_ENTREGA")]
        public DateTime? DataEntrega { get; set; }

        [Column(Name = "DS_OBS")]
        public string Observacao { get; set; }

        [Column(Name = "CD_MARCA")]
        public int CodigoMarca { get; set; }

        [Column(Name = "CD_MODELO")]
        public int? CodigoModelo { get; set; }

        [Column(Name = "X_PROMOCAO")]
        public bool Promocao { get; set; }

        /// <summary>
        /// The discount percentage and the discount amount are separate columns; the mapping
        /// neither computes one from the other nor checks that they agree.
        /// </summary>
        [Column(Name = "PR_DESCONTO")]
        public decimal PercentualDesconto { get; set; }

        [Column(Name = "VL_DESCONTO")]
        public decimal ValorDesconto { get; set; }

        [Column(Name = "PR_COMISSAO")]
        public decimal PercentualComissao { get; set; }

        [Column(Name = "VL_DESCONTO_RATEADO")]
        public decimal ValorDescontoRateado { get; set; }

        [Column(Name = "CD_TABELA_PRECO")]
        public int? CodigoTabelaPreco { get; set; }

        [Column(Name = "CD_REQUISICAO")]
        public int CodigoRequisicao { get; set; }

        [Column(Name = "DS_MOTIVO_VL_UNITARIO")]
        public string DescricaoMotivoValorUnitario { get; set; }

        [Column(Name = "X_CANCELADO")]
        public bool Cancelado { get; set; }

        [Column(Name = "X_ALTEROU_DADO_BANCO")]
        public bool AlterouDadoBanco { get; set; }

        [Column(Name = "DS_IDENTIFICACAO_DOT")]
        public string DescricaoIdentificacaoDot { get; set; }

        [Column(Name = "DS_IDENTIFICACAO_FOGO")]
        public string DescricaoIdentificacaoFogo { get; set; }

        [Column(Name = "DS_MATRICULA")]
        public string DescricaoMatricula { get; set; }

        [Column(Name = "X_CONSERTO_TIPO_SERVICO")]
        public bool ConsertoTipoServico { get; set; }

        [Column(Name = "X_REFORMA_TIPO_SERVICO")]
        public bool ReformaTipoServico { get; set; }

        [Column(Name = "CD_OPERADOR_LIMPEZA")]
        public int? CodigoOperadorLimpeza { get; set; }

        /// <summary>
        /// Each stage keeps its date and its time in separate columns, and either may be null on
        /// its own, so code that needs a single moment has to add HoraLimpeza to DataLimpeza
        /// itself.
        /// </summary>
        [Column(Name = "DT_LIMPEZA")]
        public DateTime? DataLimpeza { get; set; }

        [Column(Name = "HR_LIMPEZA")]
        public TimeSpan? HoraLimpeza { get; set; }

        [Column(Name = "DS_OBS_LIMPEZA")]
        public string DescricaoObservacaoLimpeza { get; set; }

        [Column(Name = "CD_OPERADOR_INSPECAO_INICIAL")]
        public int? CodigoOperadorInspecaoInicial { get; set; }

        /// <summary>
        /// Initial inspection has flags and text fields but no date or time columns, unlike the
        /// cleaning, scraping and NDI stages.
        /// </summary>
        [Column(Name = "X_REPROVADO_INSPECAO_INICIAL")]
        public bool ReprovadoInspecaoInicial { get; set; }

        [Column(Name = "X_REPROCESSO_INSPECAO_INICIAL")]
        public bool RepocessoInspecaoInicial { get; set; }

        [Column(Name = "DS_LONAS_INSPECAO_INICIAL")]
        public string DescricaoLonasInspecaoInicial { get; set; }

        [Column(Name = "DS_SULCO_INSPECAO_INICIAL")]
        public string DescricaoSulcoInspecaoInicial { get; set; }

        [Column(Name = "DS_LAUDO_INSPECAO_INICIAL")]
        public string DescricaoLaudoInspecaoInicial { get; set; }

        [Column(Name = "CD_OPERADOR_RASPAGEM")]
        public int? CodigoOperadorRaspagem { get; set; }

        [Column(Name = "DT_RASPAGEM")]
        public DateTime? DataRaspagem { get; set; }

        [Column(Name = "HR_RASPAGEM")]
        public TimeSpan? HoraRaspagem { get; set; }

        [Column(Name = "NR_RAIO_RASPAGEM")]
        public decimal NumeroRaioRaspagem { get; set; }

        [Column(Name = "NR_LARGURA_RASPAGEM")]
        public decimal NumeroLarguraRaspagem { get; set; }

        [Column(Name = "NR_COMPRIMENTO_RASPAGEM")]
        public decimal NumeroComprimentoRaspagem { get; set; }

        [Column(Name = "CD_OPERADOR_NDI")]
        public int? CodigoOperadorNdi { get; set; }

        [Column(Name = "DT_NDI")]
        public DateTime? DataNdi { get; set; }

        [Column(Name = "HR_NDI")]
        public TimeSpan? HoraNdi { get; set; }

        [Column(Name = "VL_CUSTO_MATERIA_PRIMA")]
        public decimal ValorCustoMateriaPrima { get; set; }

        /// <summary>
        /// CD_DEPARTAMENTO is typed decimal while the sibling CD_SUBDEPARTAMENTO is int?, so code
        /// comparing the two must convert between them.
        /// </summary>
        [Column(Name = "CD_DEPARTAMENTO")]
        public decimal CodigoDepartamento { get; set; }

        [Column(Name = "CD_SUBDEPARTAMENTO")]
        public int? CodigoSubDepartamento { get; set; }

        [Column(Name = "NR_ALTURA")]
        public decimal NumeroAltura { get; set; }

        [Column(Name = "NR_LARGURA")]
        public decimal NumeroLargura { get; set; }

        [Column(Name = "VL_CUSTO_MEDIO")]
        public decimal ValorCustoMedio { get; set; }

        /// <summary>
        /// The _MOEDA columns sit beside VL_UNITARIO and VL_TOTAL as independent values, and
        /// nothing here converts between them.
        /// </summary>
        [Column(Name = "VL_UNITARIO_MOEDA")]
        public decimal ValorUnitarioMoeda { get; set; }

        [Column(Name = "VL_TOTAL_MOEDA")]
        public decimal ValorTotalMoeda { get; set; }

        [Column(Name = "CD_OBRA")]
        public int? CodigoObra { get; set; }

        [Column(Name = "VL_FRETE_FOB")]
        public decimal ValorFreteFob { get; set; }

        [Column(Name = "VL_ACRESCIMO")]
        public decimal ValorAcrescimo { get; set; }

        [Column(Name = "PR_ACRESCIMO")]
        public decimal PercentualAcrescimo { get; set; }

        /// <summary>
        /// NR_QUANTIDADE_FATURADA is kept separate from NR_QUANTIDADE, so the two quantities are
        /// stored and updated independently.
        /// </summary>
        [Column(Name = "NR_QUANTIDADE_FATURADA")]
        public decimal NumeroQuantidadeFatura { get; set; }

        [Column(Name = "CD_LOTE")]
        public int? CodigoLote { get; set; }

        [Column(Name = "CD_ALMOXARIFADO")]
        public int? CodigoAlmoxarifado { get; set; }

        /// <summary>
        /// The property names for the band-preparation columns drop the PREPARACAO_BANDA part, so
        /// searching by column name will not lead directly to CodigoDesenho, ComprimentoDesenho,
        /// CodigoCoxim or ComprimentoCoxim.
        /// </summary>
        [Column(Name = "CD_DESENHO_PREPARACAO_BANDA")]
        public int? CodigoDesenho { get; set; }

        [Column(Name = "NR_COMPRIMENTO_PREPARACAO_BANDA")]
        public int? ComprimentoDesenho { get; set; }

        [Column(Name = "CD_COXIM_PREPARACAO_BANDA")]
        public int? CodigoCoxim { get; set; }

        [Column(Name = "NR_COMPRIMENTO_COXIM_PREPARACAO_BANDA")]
        public int? ComprimentoCoxim { get; set; }
    }
}
