/*
 * Maps TBL_MATERIAIS_CLASSIFICACAO rows to a classification code and description, deriving from
 * TabelaBase; no column here is marked as key.
 */
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas
{
    [Table(Name = "TBL_MATERIAIS_CLASSIFICACAO")]
    public class MaterialClassificacao: TabelaBase
    {
        [Column(Name = "CD_CLASSIFICACAO")] public int Codigo { get; set; }
        [Column(Name = "DS_CLASSIFICACAO")] public string Descricao { get; set; }
    }
}
