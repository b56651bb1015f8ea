/*
 * Holds one row of per-branch SPED settings and builds the SELECT text that reads them. ObterSQL
 * aliases every column to the exact property name, so each result column lines up by name with a
 * property here. Most fields are on/off flags for single blocks and records; the others hold
 * codes, a profile text and an inventory value mode.
 */
using System.Data.Linq.Mapping;
using System.Text;

namespace Mivorio.Empresarial.Dominio.Entidades
{
    /// <summary>
    /// No property carries a Column attribute, so the only link from table columns to properties is
    /// the alias list in ObterSQL; renaming a property means changing its alias there too.
    /// </summary>
    [Table(Name = "TBL_EMPRESAS_FILIAIS_CONFIGURACOES_SPED")]
    public class EmpresaFilialConfiguracaoSped
    {
        public int CodigoAtividade { get; set; }
        public int CodigoContador { get; set; }
        public int CodigoEmpresa { get; set; }
        public int CodigoFilial { get; set; }
        public int CodigoId { get; set; }
        public string PerfilSped { get; set; }
        public string SubgrupoNaoMostrarInventario { get; set; }
        public int PadraoValorUnitarioInventario { get; set; }
        public bool BlocoB { get; set; }
        public bool BlocoC101D101 { get; set; }
        public bool BlocoK { get; set; }
        public bool BlocoK280 { get; set; }
        public bool BlocoC130Modelo55 { get; set; }
        public bool BlocoC140 { get; set; }
        public bool BlocoC170ExtensaoCtb { get; set; }
        public bool BlocoC170Modelo55 { get; set; }
        public bool BlocoC470ExtensaoCtb { get; set; }
        public bool BlocoD590ExtensaoCtb { get; set; }
        public bool GerarIntegracaoD190Compras { get; set; }
        public bool LimitarC110 { get; set; }
        public bool LimitarObservacaoC195 { get; set; }
        public bool ServicosC170 { get; set; }

        /// <summary>
        /// Every fragment goes in with AppendLine, so the FROM clause also ends in a newline and a
        /// caller can add a WHERE or ORDER BY straight after it. As built, the statement has no
        /// filter or ordering and selects every row of the table.
        /// </summary>
        public static string ObterSQL()
        {
            var sql = new StringBuilder();

            sql.AppendLine("SELECT CD_ATIVIDADE AS CodigoAtividade,");
            sql.AppendLine("    CD_CONTADOR AS CodigoContador,");
            sql.AppendLine("    CD_EMPRESA AS CodigoEmpresa,");
            sql.AppendLine("    CD_FILIAL AS CodigoFilial,");
            sql.AppendLine("    CD_ID AS CodigoId,");
            sql.AppendLine("    DS_PERFIL_SPED AS PerfilSped,");
            sql.AppendLine("    DS_SUBGRUPO_NAO_MOSTRAR_INVENTARIO AS SubgrupoNaoMostrarInventario,");
            sql.AppendLine("    NR_PADRAO_VALOR_UNITARIO_INVENTARIO AS PadraoValorUnitarioInventario,");
            sql.AppendLine("    X_BLOCO_B AS BlocoB,");
            sql.AppendLine("    X_BLOCO_C101_D101 AS BlocoC101D101,");
            sql.AppendLine("    X_BLOCO_K AS BlocoK,");
            sql.AppendLine("    X_BLOCO_K280 AS BlocoK280,");
            sql.AppendLine("    X_C130_MODELO_55 AS BlocoC130Modelo55,");
            sql.AppendLine("    X_C140 AS BlocoC140,");
            sql.AppendLine("    X_C170_EXTENSAO_CTB AS BlocoC170ExtensaoCtb,");
            sql.AppendLine("    X_C170_MODELO_55 AS BlocoC170Modelo55,");
            sql.AppendLine("    X_C470_EXTENSAO_CTB AS BlocoC470ExtensaoCtb,");
            sql.AppendLine("    X_D590_EXTENSAO_CTB AS BlocoD590ExtensaoCtb,");
            sql.AppendLine("    X_GERAR_INTEGRACAO_D190_COMPRAS AS GerarIntegracaoD190Compras,");
            sql.AppendLine("    X_LIMITAR_C110 AS LimitarC110,");
            sql.AppendLine("    X_LIMITAR_OBS_C195 AS LimitarObservacaoC195,");
            // This is the last select item, so it has no trailing comma; adding a column after it
            // means putting a comma on this line.
            sql.AppendLine("    X_SERVICOS_C170 AS ServicosC170");
            sql.AppendLine("FROM TBL_EMPRESAS_FILIAIS_CONFIGURACOES_SPED");

            return sql.ToString();
        }
    }
}
