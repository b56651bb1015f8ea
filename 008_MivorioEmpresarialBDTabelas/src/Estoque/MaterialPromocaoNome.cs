/*
 * Maps promotion name rows of TBL_MATERIAIS_PROMOCAO_NOME for LinqToDB, with two user code
 * columns.
 */
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas.Estoque
{
    [Table(Name = "TBL_MATERIAIS_PROMOCAO_NOME")]
    public class MaterialPromocaoNome
    {
        /// <summary>
        /// The key is left out of INSERTs, so a code set before inserting is not stored.
        /// </summary>
        [Column(Name = "CD_NOME_PROMOCAO", IsPrimaryKey = true, SkipOnInsert = true)] public int Codigo { get; set; }
        [Column(Name = "CD_USUARIO")] public int CodigoUsuario { get; set; }
        [Column(Name = "CD_USUARIOAT")] public int CodigoUsuarioAtualizou { get; set; }
        [Column(Name = "DS_NOME_PROMOCAO")] public string NomePromocao { get; set; }
    }
}
