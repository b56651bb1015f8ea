/*
 * Maps rows of TBL_EMPRESAS_CONFIGURACAO_EXPORTACAO_CTB to objects through LinqToDB attributes,
 * giving each property its own column name.
 */
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas.GrenciadorEmpresa
{
    [Table(Name = "TBL_EMPRESAS_CONFIGURACAO_EXPORTACAO_CTB")]
    public class ConfiguracaoExportacaoContabil
    {
        /// <summary>
        /// Sole primary key, so each company code identifies at most one row.
        /// </summary>
        [Column(Name = "CD_EMPRESA", IsPrimaryKey = true)]
        public int Codigo { get; set; }

        [Column(Name = "CD_MOVIMENTO_APRESENTACAO_INVENTARIO")]
        public int CodigoMovimentoInventario { get; set; }

        [Column(Name = "DS_SUBGRUPO_NAO_MOSTRAR_INVENTARIO")]
        public string DescricaoSubGrupoNaoMostrarInventario { get; set; }

        /// <summary>
        /// LinqToDB converts this column's stored value to and from a bool.
        /// </summary>
        [Column(Name = "X_WEBSERVICE_ENTRADA_DESCONTA_FUNRURAL")]
        public bool WebServiceEntradaDescontaFunrural { get; set; }
    }
}
