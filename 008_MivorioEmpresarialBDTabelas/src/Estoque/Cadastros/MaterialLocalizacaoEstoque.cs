/*
 * Maps TBL_MATERIAIS_LOCALIZACAO_ESTOQUE rows. Inserts skip the CD_LOCALIZACAO key, so its value
 * must come from the database.
 */
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas.Estoque.Cadastros
{
    [Table(Name = "TBL_MATERIAIS_LOCALIZACAO_ESTOQUE")]
    public class MaterialLocalizacaoEstoque : TabelaBase
    {
        [Column(Name = "CD_LOCALIZACAO", IsPrimaryKey = true, SkipOnInsert = true)]
        public int Codigo { get; set; }

        [Column(Name = "DS_LOCALIZACAO")]
        public string DescricaoLocalizacao { get; set; }
    }
}
