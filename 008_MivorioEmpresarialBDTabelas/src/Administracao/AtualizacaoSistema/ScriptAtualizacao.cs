/*
 * Maps one row of TBL_SCRIPTS_ATUALIZACAO through LINQ to DB attributes: a script's text and
 * version, with its run flag, run time, error message, hash and two optional codes.
 */
using System;
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas.Administracao.AtualizacaoSistema;

[Table("TBL_SCRIPTS_ATUALIZACAO")]
public class ScriptAtualizacao
{
    /// <summary>
    /// Codigo is skipped on insert and update, so the database supplies it and changes made to it
    /// in code never reach the row.
    /// </summary>
    [Column("CD_ID", IsPrimaryKey = true, SkipOnInsert = true, SkipOnUpdate = true)]
    public int Codigo { get; set; }
    
    [Column("DS_SCRIPT")]
    public string? Script  { get; set; }

    [Column("DS_VERSAO")]
    public string? Versao { get; set; }

    [Column("X_EXECUTADO")]
    public bool Executado { get; set; }

    [Column("DT_EXECUCAO")]
    public DateTime? DataExecucao { get; set; }

    [Column("DS_MENSAGEM_ERRO")]
    public string? MensagemErro { get; set; }

    [Column("DS_HASH")]
    public string? Hash { get; set; }

    [Column("CD_ID_SCRIPT_ORIGINAL")]
    public int? CodigoScriptOriginal { get; set; }

    [Column("CD_USUARIO_CORRECAO")]
    public int? CodigoUsuarioCorrecao { get; set; }
}
