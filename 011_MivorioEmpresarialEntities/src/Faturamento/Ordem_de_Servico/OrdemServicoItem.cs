using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Faturamento.Ordem_de_Servico
{
    [Table(Name = "TBL_ORDEM_SERVICO_ITENS")]
    public class OrdemServicoItem : IEntidadeBase
    {
        /// <summary>
        /// Código da ordem de serviço.
        /// </summary>
        [Column(Name = "CD_ORDEM", IsPrimaryKey = true)]
        public int CodigoOrdem { get; set; }

        /// <summary>
        /// Código do item     
        /// </summary>
        [Column(Name = "CD_ITEM", IsPrimaryKey = true)]
        public int CodigoItem { get; set; }

        /// <summary>
        /// Código do usuario que cadastrou o registro.
        /// </summary>
        [Column(Name = "CD_USUARIO")]
        public int CodigoUsuario { get; set; }

        /// <summary>
        /// Código do usuario que alterou o registro.
        /// </summary>
        [Column(Name = "CD_USUARIOAT")]
        public int CodigoUsuarioAtualizou { get; set; }

        /// <summary>
        /// Data de cadastro do registro.
        /// </summary>
        [Column(Name = "DT_CADASTRO")]
        public DateTime DataCadastro { get; set; }

        /// <summary>
        /// Data da atualização do registro.
        /// </summary>
        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime DataAtualizacao { get; set; }

        /// <summary>
        /// Código do Material      
        /// </summary>
        [Column(Name = "CD_MATERIAL")]
        public int CodigoMaterial { get; set; }

        /// <summary>
        /// Descrição do Material       
        /// </summary>
        [Column(Name = "DS_MATERIAL")]
        public string DescricaoMaterial { get; set; }

        /// <summary>
        /// Descrição da Unidade       
        /// </summary>
        [Column(Name = "DS_UNIDADE")]
        public string DescricaoUnidade { get; set; }

        /// <summary>
        /// Quantidade     
        /// </summary>
        [Column(Name = "NR_QUANTIDADE")]
        public decimal NumeroQuantidade { get; set; }

        /// <summary>
        /// Valor Unitário     
        /// </summary>
        [Column(Name = "VL_UNITARIO")]
        public decimal ValorUnitario { get; set; }

        /// <summary>
        /// Valor Total      
        /// </summary>
        [Column(Name = "VL_TOTAL")]
        public decimal ValorTotal { get; set; }

        /// <summary>
        /// Código identificador do registro.
        /// </summary>
        [Column(Name = "CD_ID")]
        public int Codigo { get; set; }

        /// <summary>
        /// Código do técnico      
        /// </summary>
        [Column(Name = "CD_TECNICO")]
        public int CodigoTecnico { get; set; }

        /// <summary>
        /// Data de entrega     
        /// </summary>
        [Column(Name = "DT_ENTREGA")]
        public DateTime? DataEntrega { get; set; }

        /// <summary>
        /// Observação      
        /// </summary>
        [Column(Name = "DS_OBS")]
        public string Observacao { get; set; }

        /// <summary>
        /// Código da Marca      
        /// </summary>
        [Column(Name = "CD_MARCA")]
        public int CodigoMarca { get; set; }

        /// <summary>
        /// Código do Modelo     
        /// </summary>
        [Column(Name = "CD_MODELO")]
        public int? CodigoModelo { get; set; }

        /// <summary>
        /// Promocao     
        /// </summary>
        [Column(Name = "X_PROMOCAO")]
        public bool Promocao { get; set; }

        /// <summary>
        /// Percentual Desconto     
        /// </summary>
        [Column(Name = "PR_DESCONTO")]
        public decimal PercentualDesconto { get; set; }

        /// <summary>
        /// VALOR DESCONTO     
        /// </summary>
        [Column(Name = "VL_DESCONTO")]
        public decimal ValorDesconto { get; set; }

        /// <summary>
        /// PERCENTUAL COMISSAO     
        /// </summary>
        [Column(Name = "PR_COMISSAO")]
        public decimal PercentualComissao { get; set; }

        /// <summary>
        /// VALOR DESCONTO RATEADO     
        /// </summary>
        [Column(Name = "VL_DESCONTO_RATEADO")]
        public decimal ValorDescontoRateado { get; set; }

        /// <summary>
        /// CODIGO TABELA PRECO     
        /// </summary>
        [Column(Name = "CD_TABELA_PRECO")]
        public int? CodigoTabelaPreco { get; set; }

        /// <summary>
        /// Código da Requisição      
        /// </summary>
        [Column(Name = "CD_REQUISICAO")]
        public int CodigoRequisicao { get; set; }

        /// <summary>
        /// Motivo diferença valor de unitário.
        /// </summary>
        [Column(Name = "DS_MOTIVO_VL_UNITARIO")]
        public string DescricaoMotivoValorUnitario { get; set; }

        /// <summary>
        /// Se o item foi cancelado ou não.
        /// </summary>
        [Column(Name = "X_CANCELADO")]
        public bool Cancelado { get; set; }

        /// <summary>
        /// Se foi alterado dados que vem do banco de dados do item.
        /// </summary>
        [Column(Name = "X_ALTEROU_DADO_BANCO")]
        public bool AlterouDadoBanco { get; set; }

        /// <summary>
        /// Indentificacao no Dot.
        /// </summary>
        [Column(Name = "DS_IDENTIFICACAO_DOT")]
        public string DescricaoIdentificacaoDot { get; set; }

        /// <summary>
        /// Indentificacao no Fogo.
        /// </summary>
        [Column(Name = "DS_IDENTIFICACAO_FOGO")]
        public string DescricaoIdentificacaoFogo { get; set; }

        /// <summary>
        /// Matricula.
        /// </summary>
        [Column(Name = "DS_MATRICULA")]
        public string DescricaoMatricula { get; set; }

        /// <summary>
        /// Conserto?.
        /// </summary>
        [Column(Name = "X_CONSERTO_TIPO_SERVICO")]
        public bool ConsertoTipoServico { get; set; }

        /// <summary>
        /// Reforma?.
        /// </summary>
        [Column(Name = "X_REFORMA_TIPO_SERVICO")]
        public bool ReformaTipoServico { get; set; }

        /// <summary>
        /// Limpeza.
        /// </summary>
        [Column(Name = "CD_OPERADOR_LIMPEZA")]
        public int? CodigoOperadorLimpeza { get; set; }

        /// <summary>
        /// DataLimpeza.
        /// </summary>
        [Column(Name = "DT_LIMPEZA")]
        public DateTime? DataLimpeza { get; set; }

        /// <summary>
        /// HoraLimpeza.
        /// </summary>
        [Column(Name = "HR_LIMPEZA")]
        public TimeSpan? HoraLimpeza { get; set; }

        /// <summary>
        /// OBservacao limpeza.
        /// </summary>
        [Column(Name = "DS_OBS_LIMPEZA")]
        public string DescricaoObservacaoLimpeza { get; set; }

        /// <summary>
        /// Operador da inspeção inicial.
        /// </summary>
        [Column(Name = "CD_OPERADOR_INSPECAO_INICIAL")]
        public int? CodigoOperadorInspecaoInicial { get; set; }

        /// <summary>
        /// Reprovado.
        /// </summary>
        [Column(Name = "X_REPROVADO_INSPECAO_INICIAL")]
        public bool ReprovadoInspecaoInicial { get; set; }

        /// <summary>
        /// Reprocesso.
        /// </summary>
        [Column(Name = "X_REPROCESSO_INSPECAO_INICIAL")]
        public bool RepocessoInspecaoInicial { get; set; }

        /// <summary>
        /// Lonas.
        /// </summary>
        [Column(Name = "DS_LONAS_INSPECAO_INICIAL")]
        public string DescricaoLonasInspecaoInicial { get; set; }

        /// <summary>
        /// Sulco.
        /// </summary>
        [Column(Name = "DS_SULCO_INSPECAO_INICIAL")]
        public string DescricaoSulcoInspecaoInicial { get; set; }

        /// <summary>
        /// Laudo.
        /// </summary>
        [Column(Name = "DS_LAUDO_INSPECAO_INICIAL")]
        public string DescricaoLaudoInspecaoInicial { get; set; }

        /// <summary>
        /// Raspagem.
        /// </summary>
        [Column(Name = "CD_OPERADOR_RASPAGEM")]
        public int? CodigoOperadorRaspagem { get; set; }

        ///<summary>
        /// Data da raspagem.
        /// </summary>
        [Column(Name = "DT_RASPAGEM")]
        public DateTime? DataRaspagem { get; set; }

        /// <summary>
        /// Hora da raspagem.
        /// </summary>
        [Column(Name = "HR_RASPAGEM")]
        public TimeSpan? HoraRaspagem { get; set; }

        /// <summary>
        /// Numero raio raspagem
        /// </summary>
        [Column(Name = "NR_RAIO_RASPAGEM")]
        public decimal NumeroRaioRaspagem { get; set; }

        /// <summary>
        /// Numero Largura raspagem
        /// </summary>
        [Column(Name = "NR_LARGURA_RASPAGEM")]
        public decimal NumeroLarguraRaspagem { get; set; }

        /// <summary>
        /// Numero Comprimento raspagem
        /// </summary>
        [Column(Name = "NR_COMPRIMENTO_RASPAGEM")]
        public decimal NumeroComprimentoRaspagem { get; set; }

        /// <summary>
        /// Codigo Operador NDI
        /// </summary>
        [Column(Name = "CD_OPERADOR_NDI")]
        public int? CodigoOperadorNdi { get; set; }

        /// <summary>
        /// Data NDI.
        /// </summary>
        [Column(Name = "DT_NDI")]
        public DateTime? DataNdi { get; set; }

        /// <summary>
        /// Hora NDI.
        /// </summary>
        [Column(Name = "HR_NDI")]
        public TimeSpan? HoraNdi { get; set; }

        /// <summary>
        /// Custo Materia Prima
        /// </summary>
        [Column(Name = "VL_CUSTO_MATERIA_PRIMA")]
        public decimal ValorCustoMateriaPrima { get; set; }

        /// <summary>
        /// Codigo Departamento
        /// </summary>
        [Column(Name = "CD_DEPARTAMENTO")]
        public decimal CodigoDepartamento { get; set; }

        /// <summary>
        /// Codigo Subdepartamento
        /// </summary>
        [Column(Name = "CD_SUBDEPARTAMENTO")]
        public int? CodigoSubDepartamento { get; set; }

        /// <summary>
        /// Numero Altura
        /// </summary>
        [Column(Name = "NR_ALTURA")]
        public decimal NumeroAltura { get; set; }

        /// <summary>
        /// Numero Largura
        /// </summary>
        [Column(Name = "NR_LARGURA")]
        public decimal NumeroLargura { get; set; }

        /// <summary>
        /// Valor Custo Medio
        /// </summary>
        [Column(Name = "VL_CUSTO_MEDIO")]
        public decimal ValorCustoMedio { get; set; }

        /// <summary>
        /// Valor Unitario Moeda
        /// </summary>
        [Column(Name = "VL_UNITARIO_MOEDA")]
        public decimal ValorUnitarioMoeda { get; set; }

        /// <summary>
        /// Valor Total Moeda
        /// </summary>
        [Column(Name = "VL_TOTAL_MOEDA")]
        public decimal ValorTotalMoeda { get; set; }

        /// <summary>
        /// Codigo da Obra
        /// </summary>
        [Column(Name = "CD_OBRA")]
        public int? CodigoObra { get; set; }

        /// <summary>
        /// Valor FreteFob
        /// </summary>
        [Column(Name = "VL_FRETE_FOB")]
        public decimal ValorFreteFob { get; set; }

        /// <summary>
        /// Valor acrescimo
        /// </summary>
        [Column(Name = "VL_ACRESCIMO")]
        public decimal ValorAcrescimo { get; set; }

        /// <summary>
        /// Percentual acrescimo
        /// </summary>
        [Column(Name = "PR_ACRESCIMO")]
        public decimal PercentualAcrescimo { get; set; }

        /// <summary>
        /// Quantidade Faturada
        /// </summary>
        [Column(Name = "NR_QUANTIDADE_FATURADA")]
        public decimal NumeroQuantidadeFatura { get; set; }

        /// <summary>
        /// Código do lote.
        /// </summary>
        [Column(Name = "CD_LOTE")]
        public int? CodigoLote { get; set; }

        /// <summary>
        /// Codigo Almixarifado.
        /// </summary>
        [Column(Name = "CD_ALMOXARIFADO")]
        public int? CodigoAlmixarifado { get; set; }
    }
}
