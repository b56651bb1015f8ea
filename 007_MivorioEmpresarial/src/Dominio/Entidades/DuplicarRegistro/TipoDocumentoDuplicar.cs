/*
 * Maps rows of TBL_TIPO_DOCUMENTOS to TipoDocumentoDuplicar through LINQ to SQL attributes, with
 * one auto-property per column and no logic. The int? properties mark the columns allowed to be
 * NULL, and every bool and plain int property requires a value in its column or loading the row
 * fails. Flags and codes are independent: the class enforces no rule tying a flag to the code that
 * goes with it.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Dominio.Entidades.DuplicarRegistro
{
    /// <summary>
    /// Classe de mapeameto do objeto <see cref="Mivorio.Empresarial.Entities.DuplicarRegistro.TipoDocumento">tipoDocumento</see>.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name = "TBL_TIPO_DOCUMENTOS")]
    public sealed class TipoDocumentoDuplicar
    {

        /// <summary>
        /// The only member marked as primary key, and it is not database-generated. LINQ to SQL
        /// tracks rows by it, so every insert must supply a unique value, and inserting a second
        /// object whose key is already tracked in the same DataContext throws.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "CD_TIPODOCUMENTO", IsPrimaryKey = true)]
        public int cdTipodocumento { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "CD_OPERACAO")]
        public int cdOperacao { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "CD_USUARIO")]
        public int cdUsuario { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "CD_USUARIOAT")]
        public int cdUsuarioat { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "DS_TIPODOCUMENTO")]
        public string dsTipodocumento { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "DT_CADASTRO")]
        public DateTime dtCadastro { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "DT_ATUALIZACAO")]
        public DateTime dtAtualizacao { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "X_ATIVO")]
        public bool xAtivo { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "CD_CME")]
        public int? cdCme { get; set; }

        /// <summary>
        /// Each X_ flag from here down is a plain bool. A NULL column stops loading, and a new
        /// object writes false for any flag left unset.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "X_CREDITO_CIAP")]
        public bool xCreditoCiap { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "X_GERA_FIN_CP")]
        public bool xGeraFinCp { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "X_GERA_FIN_CR")]
        public bool xGeraFinCr { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "X_GERA_DEBITO_ENTREGA")]
        public bool xGeraDebitoEntrega { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "X_TRANSFERENCIA")]
        public bool xTransferencia { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "X_CUPOM_REFERENCIADO")]
        public bool xCupomReferenciado { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "X_CREDITO_ICMS")]
        public bool xCreditoIcms { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "CD_OPERACAO_COM_FISCAL")]
        public int? cdOperacaoComFiscal { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "X_SIMPLES_REMESSA")]
        public bool xSimplesRemessa { get; set; }

        /// <summary>
        /// NR_VALOR_UNITARIO maps to int rather than decimal, so only whole numbers pass through
        /// this property.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "NR_VALOR_UNITARIO")]
        public int nrValorUnitario { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "X_BUSCA_CST_MATERIAL")]
        public bool xBuscaCstMaterial { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "X_CREDITO_IPI")]
        public bool xCreditoIpi { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "X_NOTA_IMPORTACAO")]
        public bool xNotaImportacao { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "X_ALTERAR_VALOR_TOTAL_ITEM")]
        public bool xAlterarValorTotalItem { get; set; }

        /// <summary>
        /// cdCarteira and cdFormaPagamento are both nullable and independent: either can be null
        /// while the other holds a code.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "CD_CARTEIRA")]
        public int? cdCarteira { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "CD_FORMA_PAGAMENTO")]
        public int? cdFormaPagamento { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "X_NOTA_EXPORTACAO")]
        public bool xNotaExportacao { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "X_ESTOQUE_FUTURO")]
        public bool xEstoqueFuturo { get; set; }

        /// <summary>
        /// Not nullable, unlike the codes around it, so an unset value is written as 0 and a NULL
        /// column stops loading.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "CD_TIPO_DEVOLUCAO")]
        public int cdTipoDevolucao { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "CD_CME_TRANSFERENCIA")]
        public int? cdCmeTransferencia { get; set; }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "X_CONTRA_NOTA_PRODUTOR")]
        public bool xContraNotaProdutor { get; set; }

        /// <summary>
        /// This company code is nullable, unlike the int cdEmpresa of CentroCustoDuplicar and
        /// PlanoContasDuplicar, so code that handles these types together must allow for null here.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "CD_EMPRESA")]
        public int? cdEmpresa { get; set; }

        /// <summary>
        /// A nullable int of the same type as the key cdTipodocumento. A NULL column loads as null,
        /// and the mapping declares no association behind it.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Name = "CD_TIPODOCUMENTO_DUPLICADO")]
        public int? cdTipodocumentoDuplicado { get; set; }

    }
}
