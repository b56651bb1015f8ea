/*
 * Maps TBL_ARMAMENTO rows on TabelaBase and links each row to its type, model and calibre rows
 * through LINQ to DB associations. Each association is keyed on one of the row's own code columns.
 * The linked objects stay null unless a query asks for them to be loaded.
 */
using LinqToDB.Mapping;
using Mivorio.Empresarial.BD.Tabelas.Armamento.Enum;

namespace Mivorio.Empresarial.BD.Tabelas.Armamento;

[Table("TBL_ARMAMENTO")]
public class Armamento : TabelaBase
{
    /// <summary>
    /// Inserts leave Codigo out so the database assigns it, and updates use it as the key that
    /// picks the row.
    /// </summary>
    [Column("CD_CODIGO", IsPrimaryKey = true, SkipOnInsert = true)]
    public int Codigo { get; set; }

    [Column("CD_PRODUTO")]
    public int? CodigoProduto { get; set; }

    [Column("CD_TIPO_USO")]
    public int? CodigoTipoUso { get; set; }

    [Column("CD_TIPO_ARMAMENTO")]
    public int CodigoTipoArmamento { get; set; }

    [Column("CD_MODELO")]
    public int? CodigoModelo { get; set; }

    [Column("NR_CAPACIDADE")]
    public int? NumeroCapacidade { get; set; }

    [Column("CD_MEDIDA")]
    public int? CodigoMedida { get; set; }

    [Column("CD_CALIBRE")]
    public int? CodigoCalibre { get; set; }

    [Column("DS_TIPO_FUNCIONAMENTO")]
    public string? DescricaoTipoFuncionamento { get; set; }

    [Column("DS_ACABAMENTO")]
    public string? DescricaoAcabamento { get; set; }

    [Column("CD_GRUPO_MAPA_ARMAMENTO")]
    public int CodigoGrupoMapaArmamento { get; set; }
    
    [Association(ThisKey = nameof(CodigoTipoArmamento), OtherKey = nameof(Mivorio.Empresarial.BD.Tabelas.Armamento.TipoArmamento.Codigo))]
    public TipoArmamento? TiposArmamentos { get; set; }
        
    /// <summary>
    /// CodigoModelo and CodigoCalibre are nullable, so when either is null there is nothing to join
    /// and that association stays null. CodigoTipoArmamento is not nullable, so the type link
    /// always has a key.
    /// </summary>
    [Association(ThisKey = nameof(CodigoModelo), OtherKey = nameof(MaterialModelo.CodigoModelo))]
    public MaterialModelo? MateriaisModelos { get; set; }
        
    [Association(ThisKey = nameof(CodigoCalibre), OtherKey = nameof(CalibreArmamento.Codigo))]
    public CalibreArmamento? CalibresArmamentos { get; set; }
    
}
