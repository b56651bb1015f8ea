using LinqToDB;
using LinqToDB.Linq;
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas.Estoque.Cadastros
{
    /// <summary>
    /// <para>Representa a tabela TBL_GRUPO_MAPA_ARMAMENTO</para>
    /// </summary>
    [Table(Name = "TBL_GRUPO_MAPA_ARMAMENTO")]
    public class GrupoMapaArmamento : TabelaBase
    {
        #region Properties

        /// <summary>
        /// <para>Indica que o campo CD_CODIGO é Identity.</para>
        /// <para>Indica que o campo CD_CODIGO é PrimaryKey.</para>
        /// </summary>
        [Column(Name = "CD_CODIGO", IsPrimaryKey = true, IsIdentity = true)]
        public int Codigo { get; set; }

        /// <summary>
        /// Description accepts NULL, so a group can exist with only its identity code.
        /// </summary>
        [Column(Name = "DS_DESCRICAO", CanBeNull = true)]
        public string Descricao { get; set; }

        #endregion
    }
}
