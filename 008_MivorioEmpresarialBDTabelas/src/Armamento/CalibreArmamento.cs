/*
 * Maps TBL_CALIBRES_ARMAMENTOS, the calibre rows that Armamento.CalibresArmamentos reaches by
 * matching CodigoCalibre to Codigo, each with a description and a sale-check flag.
 */
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas.Armamento;

[Table("TBL_CALIBRES_ARMAMENTOS")]
public class CalibreArmamento : TabelaBase
{
    [Column("CD_CODIGO", IsPrimaryKey = true, IsIdentity = true)]
    public int Codigo { get; set; }

    [Column("DS_DESCRICAO")]
    public string DescricaoDescricao { get; set; } = string.Empty;

    [Column("X_VALIDAR_VENDA")]
    public bool ValidarVenda { get; set; }
}
