/*
 * Maps per-company, per-branch SPED export switches (which record blocks to generate) and a text
 * list of subgroups to leave out of inventory. No column is marked as a key.
 */
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas
{
    [Table(Name = "TBL_EMPRESAS_FILIAIS_CONFIGURACOES_SPED")]
    public class ConfiguracaoEmpresaSped
    {
        [Column(Name = "CD_EMPRESA")]
        public int CodigoEmpresa { get; set; }

        [Column(Name = "CD_FILIAL")]
        public int CodigoFilial { get; set; }

        [Column(Name = "X_C170_MODELO_55")]
        public bool GerarRegistroC170Modelo55 { get; set; }

        [Column(Name = "X_C177_MODELO_55")]
        public bool GerarRegistroC177Modelo55 { get; set; }

        [Column(Name = "X_BLOCO_SOMENTE_K200_K280")]
        public bool GerarSomenteRegistroK200K280 { get; set; }

        [Column(Name = "X_GERAR_1601")]
        public bool Gerar1601 { get; set; }

        /// <summary>
        /// A single string column, so any list of subgroups held here is kept in whatever text form
        /// the code that reads it expects.
        /// </summary>
        [Column(Name = "DS_SUBGRUPO_NAO_MOSTRAR_INVENTARIO")]
        public string SubgrupoNaoMostrarInventario { get; set; }
    }
}
