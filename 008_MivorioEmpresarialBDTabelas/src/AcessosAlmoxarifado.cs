/*
 * Maps two access-list tables to plain objects through LinqToDB attributes: one row type links a
 * user code to a warehouse, the other links a group code to a warehouse. Neither type marks any
 * column as a primary key.
 */
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas
{
    [Table(Name = "TBL_USUARIOS_ACESSOS_ALMOXARIFADOS")]
    public class AcessosAlmoxarifado
    {
        [Column(Name = "CD_USUARIO")]
        public int CodigoUsuario { get; set; }

        [Column(Name="CD_ALMOXARIFADO") ]
        public int CodigoAlmoxarifado { get; set; }

        [Column(Name = "DS_ALMOXARIFADO") ]
        public string DescricaoAlmoxarifado { get; set; }

        /// <summary>
        /// Has no Column attribute, so under the Table attribute's default LinqToDB neither reads
        /// nor writes it. It returns the fixed text "Remover" for every row.
        /// </summary>
        public string TextoExlcuirAlmoxarifado => "Remover";
    }

    [Table(Name = "TBL_USUARIOS_GRUPO_ACESSOS_ALMOXARIFADOS")]
    public class AcessosGrupoAlmoxarifado
    {
        [Column(Name = "CD_GRUPO")]
        public int CodigoGrupo { get; set; }

        [Column(Name="CD_ALMOXARIFADO") ]
        public int CodigoAlmoxarifado { get; set; }

        [Column(Name = "DS_ALMOXARIFADO") ]
        public string DescricaoAlmoxarifado { get; set; }

        public string TextoExlcuirAlmoxarifado => "Remover";
    }
}
