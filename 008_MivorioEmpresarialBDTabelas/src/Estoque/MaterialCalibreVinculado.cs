/*
 * Maps TBL_ARMAMENTO_CALIBRES_VINCULADOS for LinqToDB. Each row links one CD_MATERIAL to one
 * CD_CALIBRE and records the users and dates of creation and update.
 */
using LinqToDB.Mapping;
using System;

namespace Mivorio.Empresarial.BD.Tabelas.Estoque
{
    [Table(Name = "TBL_ARMAMENTO_CALIBRES_VINCULADOS")]
    public class MaterialCalibreVinculado
    {
        /// <summary>
        /// SkipOnInsert leaves CD_CODIGO out of INSERT statements, so the database supplies the
        /// key. The property still identifies the row for updates and deletes.
        /// </summary>
        [Column(Name = "CD_CODIGO", IsPrimaryKey = true, SkipOnInsert = true)] public int Codigo { get; set; }
        [Column(Name = "CD_MATERIAL")] public int CodigoMaterial { get; set; }
        [Column(Name = "CD_CALIBRE")] public int CodigoCalibre { get; set; }
        [Column(Name = "CD_USUARIO")] public int CodigoUsuario { get; set; }
        [Column(Name = "CD_USUARIOAT")] public int CodigoUsuarioat { get; set; }
        /// <summary>
        /// Both dates are non-nullable. If left unset they are written as DateTime.MinValue.
        /// </summary>
        [Column(Name = "DT_CADASTRO")] public DateTime DataCadastro { get; set; }
        [Column(Name = "DT_ATUALIZACAO")] public DateTime DataAtualizacao { get; set; }
    }
}
