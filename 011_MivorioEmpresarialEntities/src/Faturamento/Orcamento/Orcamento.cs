using Mivorio.Empresarial.Utilitarios.Enums.Faturamento;
using System;
using System.Collections.Generic;
using System.Data.Linq.Mapping;
using Mivorio.Mapper.Anotacoes.Base;

namespace Mivorio.Empresarial.Entities.Faturamento.Orcamento
{
    /// <summary>
    /// Maps the header of a sales quote to TBL_ORCAMENTOS. Both Codigo and NumeroDocumento name the
    /// column CD_ORCAMENTO, so they load from the same database value, one as int and one as
    /// string. Totals for materials, services, discounts, freight, taxes and other values are
    /// stored as separate exact decimal columns. Nothing in this class recalculates VL_TOTAL from
    /// them. The edit-lock counter, the user editing the record, the authorising user, the emission
    /// date and the seller are nullable. Every other value-typed column must hold a value in each
    /// row.
    /// </summary>
    [Table(Name = "TBL_ORCAMENTOS")]
    public class Orcamento : IEntidadeBase, ILancamentoImpostosCompleto
    {
        /// <summary>
        /// Código identificador do registro.
        /// </summary>
        [Column(Name = "CD_ORCAMENTO", IsPrimaryKey = true)]
        public int Codigo { get; set; }

        /// <summary>
        /// Codigo do status
        /// </summary>
        [Column(Name = "CD_STATUS")]
        public EStatusLancamento Status { get; set; }

        /// <summary>
        /// Código da Empresa.
        /// </summary>
        [Column(Name = "CD_EMPRESA")]
        public int CodigoEmpresa { get; set; }

        /// <summary>
        /// Código da entidade.
        /// </summary>
        [Column(Name = "CD_ENTIDADE")]
        public int CodigoEntidade { get; set; }

        /// <summary>
        /// Código da Filial.
        /// </summary>        
        [Column(Name = "CD_FILIAL")]
        public int CodigoFilial { get; set; }

        /// <summary>
        /// Data da emissão do orçamento.
        /// </summary>
        [Column(Name = "DT_EMISSAO")]
        public DateTime? DataEmissao { get; set; }

        /// <summary>        
        /// Numero do orçamento.
        /// </summary>
        [Column(Name = "CD_ORCAMENTO")]
        public string NumeroDocumento { get; set; }

        /// <summary>        
        /// Valor total do orçamento.
        /// </summary>
        [Column(Name = "VL_TOTAL")]
        public decimal Valor { get; set; }

        /// <summary>        
        /// Valor do frete do orçamento.
        /// </summary>
        [Column(Name = "VL_FRETE")]
        public decimal ValorFrete { get; set; }

        /// <summary>
        /// This property has no Column attribute, so LINQ to SQL never loads or saves it. It stays
        /// null until the caller fills it. The properties below marked Campo(Ignorar = true) also
        /// have no Column attribute, so they are not stored through this mapping either.
        /// </summary>
        public List<Entities.Faturamento.IItemEstoqueLancamento> Itens { get; set; }

        /// <summary>
        /// Código do vendedor
        /// </summary>
        [Column(Name = "CD_VENDEDOR")]
        public int? CodigoVendedor { get; set; }

        /// <summary>        
        /// Observação do orçamento.
        /// </summary>
        [Column(Name = "DS_OBS")]
        public string Observacao { get; set; }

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
        /// Código da forma de pagamento.
        /// </summary>
        [Column(Name = "CD_FORMA_PAGAMENTO")]
        public int CodigoFormaPagamento { get; set; }

        /// <summary>
        /// Valor desconto.
        /// </summary>
        [Column(Name = "VL_DESCONTO")]
        public decimal ValorDesconto { get; set; }

        /// <summary>
        /// Percentual desconto.
        /// </summary>
        [Column(Name = "PR_DESCONTO")]
        public decimal PercentualDesconto { get; set; }

        /// <summary>
        /// Valor dos materiais.
        /// </summary>
        [Column(Name = "VL_MATERIAIS")]
        public decimal ValorMateriais { get; set; }

        /// <summary>
        /// Valor dos serviços do orçamento.
        /// </summary>
        [Column(Name = "VL_SERVICOS")]
        public decimal ValorServicos { get; set; }

        /// <summary>
        /// Codigo status situação.
        /// </summary>
        [Column(Name = "CD_STATUS_SITUACAO")]
        public int CodigoStatusSituacao { get; set; }

        /// <summary>
        /// Codigo carteira.
        /// </summary>
        [Column(Name = "CD_CARTEIRA")]
        public int CodigoCarteira { get; set; }

        /// <summary>
        /// Valor de Icms Substituicao.
        /// </summary>
        [Column(Name = "Vl_ICMS_SUBST")]
        public decimal ValorIcmsSubstituicao { get; set; }

        /// <summary>
        /// Valor de Ipi.
        /// </summary>
        [Column(Name = "VL_IPI")]
        public decimal ValorIpi { get; set; }

        /// <summary>
        /// Valor de FCP Substituicao.
        /// </summary>
        [Column(Name = "VL_FCP_ST")]
        public decimal ValorFcpSubstituicao { get; set; }

        /// <summary>
        /// Valor de desconto de serviços.
        /// </summary>
        [Column(Name = "VL_DESCONTO_SERVICOS")]
        public decimal ValorDescontoServiços { get; set; }

        /// <summary>
        /// Valor de desconto de itens.
        /// </summary>
        [Column(Name = "VL_DESCONTO_ITENS")]
        public decimal ValorDescontoItens { get; set; }

        /// <summary>
        /// Codigo do item de endereco de entrega para embarcação.
        /// </summary>
        [Column(Name = "NR_ITEM_ENDERECO_ENTREGA_NF")]
        public int CodigoItemEntrega { get; set; }

        /// <summary>
        /// Valor de outros valores.
        /// </summary>
        [Column(Name = "VL_OUTRAS")]
        public decimal OutrosValores { get; set; }

        /// <summary>
        /// Registro bloqueado para edição para registrar quantidade de vezes que o registro esta bloqueado.
        /// </summary>
        [Column(Name = "NR_REGISTRO_BLOQUEADO_EDICAO")]
        public int? NumeroRegistroBloqueadoEdicao { get; set; }

        /// <summary>
        /// Usuario que esta editando registro.
        /// </summary>
        [Column(Name = "CD_USUARIO_EDITANDO_REGISTRO")]
        public int? CodigoUsuarioEditandoRegistro { get; set; }

        /// <summary>
        /// Codigo do usuario que autorizou o desconto excessivo.
        /// </summary>
        [Column(Name = "CD_USUARIO_AUTORIZOU")]
        public int? CodigoUsuarioAutorizou { get; set; }

        /// <summary>
        /// Total de itens nesse lançamento.
        /// </summary>
        [Column(Name = "NR_QUANTIDADE")]
        public decimal NumeroQuantidade { get; set; }

        /// <summary>
        /// codigo do Tipo Documento associado a esse lancameto.
        /// </summary>
        [Mivorio.Mapper.Anotacoes.Base.Campo(Ignorar = true)]
        public int? CodigoTipoDocumento { get; set; }

        /// <summary>
        /// Codigo da Serie do Tipo Documento.
        /// </summary>
        [Mivorio.Mapper.Anotacoes.Base.Campo(Ignorar = true)]
        public int? CodigoSerie { get; set; }

        /// <summary>
        /// Codigo do pedido associado a esse lançamento.
        /// </summary>
        [Mivorio.Mapper.Anotacoes.Base.Campo(Ignorar = true)]
        public int? CodigoPedido { get; set; }

        /// <summary>
        /// Codigo da Ordem de Serviço associado a esse lançamento.
        /// </summary>
        [Mivorio.Mapper.Anotacoes.Base.Campo(Ignorar = true)]
        public int? CodigoOrdemServico { get; set; }

        /// <summary>
        /// Codigo do Orcamento associado a esse lançamento.
        /// </summary>
        [Mivorio.Mapper.Anotacoes.Base.Campo(Ignorar = true)]
        public int? CodigoOrcamento { get; set; }

        /// <summary>
        /// Origem desse lançamento.
        /// </summary>
        [Mivorio.Mapper.Anotacoes.Base.Campo(Ignorar = true)]
        public OrigemPagamento OrigemLancamento { get; set; }
    }
}
