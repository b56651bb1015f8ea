/*
 * Maps TBL_TIPO_ARMAMENTO type rows, which Armamento.TiposArmamentos reaches by matching
 * CodigoTipoArmamento to this identity Codigo. Each row has a classification code, a description
 * and a control flag.
 */
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas.Armamento;

[Table("TBL_TIPO_ARMAMENTO")]
public class TipoArmamento : TabelaBase
{
    [Column("CD_CODIGO", IsPrimaryKey = true, IsIdentity = true)]
    public int Codigo { get; set; }

    [Column("CD_CLASSIFICACAO")]
    public int? CodigoClassificacao { get; set; }

    [Column("DS_DESCRICAO")]
    public string? DescricaoDescricao { get; set; }

    [Column("X_USA_CONTROLE_ARMAMENTO")]
    public bool BoolUsaControleArmamento { get; set; }
}
