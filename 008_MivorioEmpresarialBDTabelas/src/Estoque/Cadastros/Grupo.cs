/*
 * Maps TBL_MATERIAIS_GRUPO rows for LinqToDB: a material group code, its description and a
 * tributary group code.
 */
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas.Estoque.Cadastros
{
    [Table(Name = "TBL_MATERIAIS_GRUPO")]
    public class Grupo : TabelaBase
    {
        /// <summary>
        /// The key is not skipped on insert, so callers must set it.
        /// </summary>
        [Column(Name = "CD_GRUPO", IsPrimaryKey = true)]
        public int Codigo { get; set; }

        [Column(Name = "DS_GRUPO")]
        public string Descricao { get; set; }

        [Column(Name = "CD_GRUPO_MIVORIO_TRIBUTARIO")]
        public int CodigoGrupoMivorioTributario { get; set; }
    }
}
