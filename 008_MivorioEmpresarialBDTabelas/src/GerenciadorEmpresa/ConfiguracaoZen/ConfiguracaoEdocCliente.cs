/*
 * Maps rows of TBL_CONFIGURACOES_EDOC_CLIENTES to objects through LinqToDB attributes, one
 * property per column, with no methods.
 */
using LinqToDB.Common;
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas.GerenciadorEmpresa.ConfiguracaoZen
{
    [Table(Name = "TBL_CONFIGURACOES_EDOC_CLIENTES")]
    public class ConfiguracaoEdocCliente : TabelaBase
    {
        #region Properties

        /// <summary>
        /// PrimaryKey together with Identity lets the database generate CodigoId. LinqToDB leaves
        /// the column out of inserts, and InsertWithIdentity returns the new value.
        /// </summary>
        [Column("CD_ID"), PrimaryKey, Identity]
        public int CodigoId { get; set; }

        [Column("DS_DANFE")]
        public string DescricaoDanfe { get; set; }

        [Column("DS_BOLETO")]
        public string DescricaoBoleto { get; set; }

        [Column("DS_XML")]
        public string DescricaoXml { get; set; }

        [Column("DS_CODIGO_DANFE")]
        public string DescricaoCodigoDanfe { get; set; }

        [Column("DS_CODIGO_BOLETO")]
        public string DescricaoCodigoBoleto { get; set; }

        [Column("DS_CODIGO_XML")]
        public string DescricaoCodigoXml { get; set; }

        [Column("X_ENVIAR_AUTOMATICAMENTE")]
        public bool BoolEnviarAutomaticamente { get; set; } = false;

        [Column("CD_FILIAL")]
        public int? CodigoFilial { get; set; }

        [Column("CD_EMPRESA_USUARIO_ZEN")]
        public int? CodigoEmpresaUsuarioZen { get; set; }

        /// <summary>
        /// DescricaoUrl starts non-null on instances built in code, unlike the other string
        /// properties here, which start null.
        /// </summary>
        [Column("DS_URL")]
        public string DescricaoUrl { get; set; } = string.Empty;

        #endregion Properties
    }
}
