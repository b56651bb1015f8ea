/*
 * Maps TBL_MATERIAIS_MODELO, the model rows that Armamento.MateriaisModelos joins on CodigoModelo.
 * DescricaoModelo starts as an empty string, never null.
 */
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas.Armamento;

[Table("TBL_MATERIAIS_MODELO")]
public class MaterialModelo : TabelaBase
{
    [Column("CD_MODELO", IsPrimaryKey = true, IsIdentity = true)]
    public int CodigoModelo { get; set; }

    [Column("DS_MODELO")]
    public string DescricaoModelo { get; set; } =  string.Empty;

    [Column("DS_OBS")]
    public string? DescricaoObs { get; set; }

    [Column("DS_CARACTERISTICAS")]
    public string? DescricaoCaracteristicas { get; set; }
}
