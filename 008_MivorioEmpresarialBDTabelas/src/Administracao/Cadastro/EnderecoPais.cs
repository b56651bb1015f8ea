/*
 * Maps a country row of TBL_ENDERECO_PAIS on TabelaBase, with a database-generated key, a
 * description, a numeric flag and two optional external codes.
 */
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas.Administracao.Cadastro;

[Table("TBL_ENDERECO_PAIS")]
public class EnderecoPais : TabelaBase
{
    [Column("CD_PAIS", IsPrimaryKey = true, IsIdentity = true)]
    public int CodigoPais { get; set; }

    [Column("DS_PAIS")]
    public string DescricaoPais { get; set; } = string.Empty;

    /// <summary>
    /// Typed as long rather than bool, so callers compare it as a number.
    /// </summary>
    [Column("X_ESTRANGEIRA")]
    public long BoolEstrangeira { get; set; }

    [Column("CD_PAIS_BACEN")]
    public int? CodigoPaisBacen { get; set; }

    [Column("CD_PAIS_POLICIA_FEDERAL")]
    public int? CodigoPaisPoliciaFederal { get; set; }
}
