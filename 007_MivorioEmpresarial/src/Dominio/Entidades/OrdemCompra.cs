/*
 * Maps one row of TBL_COMPRAS_ORDEM_COMPRA to a plain object for LINQ to SQL, binding each
 * property to a column by its Column attribute rather than by its own name. The class holds no
 * logic. A DataContext reads rows into it, tracks changes to its properties and writes them back
 * on submit. Whether a column may be NULL is decided here by the property type, so switching a
 * property between int and int? changes what can be loaded and saved.
 */
using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Dominio.Entidades
{
    /// <summary>
    /// No column is marked IsVersion and none sets UpdateCheck, so every mapped column takes part
    /// in LINQ to SQL's optimistic check. An update therefore fails with a change conflict if any
    /// column of the row was altered after it was read.
    /// </summary>
    [Table(Name = "TBL_COMPRAS_ORDEM_COMPRA")]
    public class OrdemCompra
    {
        /// <summary>
        /// This is the only key column, and it has no IsDbGenerated flag, so LINQ to SQL sends
        /// whatever value the property holds on insert. A new order left at the default 0 is
        /// written with key 0. The DataContext also identifies tracked orders by this value.
        /// </summary>
        [Column(Name = "CD_ORDEM_COMPRA", IsPrimaryKey = true)]
        public int cdOrdemCompra { get; set; }
        [Column(Name = "CD_FILIAL")]
        public int cdFilial { get; set; }
        [Column(Name = "CD_EMPRESA")]
        public int cdEmpresa { get; set; }
        [Column(Name = "CD_ENTIDADE")]
        public int cdEntidade { get; set; }
        /// <summary>
        /// This is a plain int, so a NULL in CD_STATUS cannot be loaded, because LINQ to SQL throws
        /// when it materializes NULL into a non-nullable value type. The same holds for each int,
        /// decimal and DateTime property here without a question mark.
        /// </summary>
        [Column(Name = "CD_STATUS")]
        public int cdStatus { get; set; }
        /// <summary>
        /// An int? property maps a column that may be NULL. Code reading it must check HasValue
        /// before using Value, which throws when it is empty.
        /// </summary>
        [Column(Name = "CD_FORMA_PAGAMENTO")]
        public int? cdFormaPagamento { get; set; }
        [Column(Name = "CD_CARTEIRA")]
        public int? cdCarteira { get; set; }
        [Column(Name = "CD_FRETE")]
        public int cdFrete { get; set; }
        [Column(Name = "CD_USUARIO")]
        public int cdUsuario { get; set; }
        [Column(Name = "CD_USUARIOAT")]
        public int cdUsuarioat { get; set; }
        [Column(Name = "CD_PRAZO_ENTREGA")]
        public int? cdPrazoEntrega { get; set; }
        [Column(Name = "CD_TRANSPORTADOR")]
        public int? cdTransportador { get; set; }
        [Column(Name = "DS_COMPRADOR")]
        public string dsComprador { get; set; }
        [Column(Name = "DS_SOLICITANTE")]
        public string dsSolicitante { get; set; }
        [Column(Name = "DS_REFERENTE")]
        public string dsReferente { get; set; }
        [Column(Name = "DS_IMPOSTOS")]
        public string dsImpostos { get; set; }
        [Column(Name = "DS_ATENCAO")]
        public string dsAtencao { get; set; }
        [Column(Name = "DS_OBS")]
        public string dsObs { get; set; }
        /// <summary>
        /// This DateTime is non-nullable. If it is left unset it holds DateTime.MinValue, and that
        /// is the value written on insert or update.
        /// </summary>
        [Column(Name = "DT_CADASTRO")]
        public DateTime dtCadastro { get; set; }
        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime dtAtualizacao { get; set; }
        /// <summary>
        /// Money amounts use decimal, which keeps exact base-ten values. Left unset, they are
        /// written as 0, not NULL.
        /// </summary>
        [Column(Name = "VL_FRETE")]
        public decimal vlFrete { get; set; }
        [Column(Name = "CD_COTACAO")]
        public int? cdCotacao { get; set; }
        [Column(Name = "CD_USUARIO_AUTORIZOU")]
        public int? cdUsuarioAutorizou { get; set; }
        [Column(Name = "DT_AUTORIZACAO")]
        public DateTime? dtAutorizacao { get; set; }
        [Column(Name = "CD_MODALIDADE")]
        public int? cdModalidade { get; set; }
        [Column(Name = "DS_MOTIVO_REPROVADO")]
        public string dsMotivoReprovado { get; set; }
        [Column(Name = "DT_RECEBIMENTO")]
        public DateTime? dtRecebimento { get; set; }
        [Column(Name = "VL_COTACAO")]
        public decimal vlCotacao { get; set; }
        [Column(Name = "CD_MOEDA")]
        public int? cdMoeda { get; set; }
        [Column(Name = "DT_EMISSAO")]
        public DateTime? dtEmissao { get; set; }
        [Column(Name = "DT_ENTREGA_PREVISTA")]
        public DateTime? dtEntregaPrevista { get; set; }
        [Column(Name = "NR_NOTA_FISCAL_COMPRA")]
        public int? nrNotaFiscalCompra { get; set; }
        [Column(Name = "VL_OUTRAS")]
        public decimal vlOutras { get; set; }
        [Column(Name = "VL_BASE_ICMS")]
        public decimal vlBaseIcms { get; set; }
        [Column(Name = "Vl_ICMS")]
        public decimal vlIcms { get; set; }
        [Column(Name = "Vl_ICMS_SUBST")]
        public decimal vlIcmsSubst { get; set; }
        [Column(Name = "Vl_IPI")]
        public decimal vlIpi { get; set; }
        [Column(Name = "VL_MATERIAIS")]
        public decimal vlMateriais { get; set; }
        [Column(Name = "VL_BASE_IPI")]
        public decimal vlBaseIpi { get; set; }
        [Column(Name = "NR_ITENS")]
        public int nrItens { get; set; }
        [Column(Name = "VL_TOTAL")]
        public decimal vlTotal { get; set; }
        [Column(Name = "VL_FRETEAP")]
        public decimal vlFreteap { get; set; }
        [Column(Name = "AL_ICMS_FRETEAP")]
        public decimal alIcmsFreteap { get; set; }
        [Column(Name = "VL_BASE_ICMS_SUBST")]
        public decimal vlBaseIcmsSubst { get; set; }
        [Column(Name = "CD_USUARIO_REPROVOU")]
        public int? cdUsuarioReprovou { get; set; }
        [Column(Name = "DT_REPROVACAO")]
        public DateTime? dtReprovacao { get; set; }
        [Column(Name = "CD_VEICULO")]
        public int? cdVeiculo { get; set; }
        [Column(Name = "CD_OBRA")]
        public int? cdObra { get; set; }
        [Column(Name = "CD_ORIGEM_DADOS")]
        public int? cdOrigemDados { get; set; }
        [Column(Name = "DS_TRANSPORTADOR_DIGITADO")]
        public string dsTransportadorDigitado { get; set; }
        [Column(Name = "DS_VEICULO_DIGITADO")]
        public string dsVeiculoDigitado { get; set; }
        [Column(Name = "NR_REGISTRO_BLOQUEADO_EDICAO")]
        public int? nrRegistroBloqueadoEdicao { get; set; }
        [Column(Name = "CD_USUARIO_EDITANDO_REGISTRO")]
        public int? cdUsuarioEditandoRegistro { get; set; }
        [Column(Name = "CD_LANCAMENTO_ORIGEM")]
        public int? cdLancamentoOrigem { get; set; }
        [Column(Name = "VL_DESCONTO")]
        public decimal vlDesconto { get; set; }
        [Column(Name = "CD_VEICULO_DOIS")]
        public int? cdVeiculoDois { get; set; }
        [Column(Name = "DS_VEICULO_DOIS_DIGITADO")]
        public string dsVeiculoDoisDigitado { get; set; }
        [Column(Name = "CD_VEICULO_TRES")]
        public int? cdVeiculoTres { get; set; }
        [Column(Name = "DS_VEICULO_TRES_DIGITADO")]
        public string dsVeiculoTresDigitado { get; set; }
        [Column(Name = "CD_MOTORISTA")]
        public int? cdMotorista { get; set; }
        [Column(Name = "DS_MOTORISTA_DIGITADO")]
        public string dsMotoristaDigitado { get; set; }
        [Column(Name = "CD_STATUS_ANTERIOR")]
        public int? cdStatusAnterior { get; set; }
        [Column(Name = "DS_ORDEM_TRABALHO")]
        public string dsOrdemTrabalho { get; set; }
        [Column(Name = "DS_NRO_CONTROLE")]
        public string dsNroControle { get; set; }
        [Column(Name = "CD_CONTA_CONTABIL")]
        public int? cdContaContabil { get; set; }
        /// <summary>
        /// The property name does not follow the prefix style of the others, but the mapping still
        /// works because LINQ to SQL binds by the Name in the attribute. Queries use
        /// NumeroNotaEmpenho while the database sees NR_NOTA_EMPENHO. The type is string, so unlike
        /// the int? nrNotaFiscalCompra it keeps leading zeros or any non-digit text.
        /// </summary>
        [Column(Name = "NR_NOTA_EMPENHO")]
        public string NumeroNotaEmpenho { get; set; }
    }
}
