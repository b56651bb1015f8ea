/*
 * Maps TBL_AUTH_EMAIL, pairing an e-mail address with a cache string under a key that inserts and
 * updates both leave out.
 */
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas.Administracao.Email;

[Table("TBL_AUTH_EMAIL")]
public class AutenticacaoEmail
{
    [Column("CD_ID", IsPrimaryKey = true, SkipOnInsert = true, SkipOnUpdate = true)]
    public int Codigo { get; set; }
    
    [Column("DS_EMAIL")]
    public string? Email { get; set; }
    
    [Column("DS_MSAL_CACHE")]
    public string? MsalCache { get; set; }
}
