/*
 * Maps one row of the company accounting-export configuration table to a plain class through
 * LinqToDB attributes. It has no logic of its own, and CD_EMPRESA is the sole key, so there is one
 * row per company code.
 */
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas.GerenciadorEmpresa
{
    [Table(Name = "TBL_EMPRESAS_CONFIGURACAO_EXPORTACAO_CTB")]
    public class ConfiguracaoExportacaoContabil
    {
        [Column("CD_EMPRESA", IsPrimaryKey = true)]
        public int Codigo { get; set; }

        [Column("CD_MOVIMENTO_APRESENTACAO_INVENTARIO")]
        public int CodigoMovimentoInventario { get; set; }

        [Column("DS_SUBGRUPO_NAO_MOSTRAR_INVENTARIO")]
        public string DescricaoSubGrupoNaoMostrarInventario { get; set; }

        [Column("X_WEBSERVICE_ENTRADA_DESCONTA_FUNRURAL")]
        public bool WebServiceEntradaDescontaFunrural { get; set; }

        [Column("NR_EXPORTAR_NFSE_VALOR_TOTAL")]
        public int ExportarNfseValorTotal { get; set; }
    }
}
