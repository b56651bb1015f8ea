/*
 * Maps TBL_ENTIDADES_TABELA_PRECOS for LinqToDB. Each row links a CD_ENTIDADE to a
 * CD_TABELA_PRECO, along with an item number and audit users and dates.
 */
using LinqToDB.Mapping;
using System;

namespace Mivorio.Empresarial.BD.Tabelas.Estoque.TabelaPreco
{
    [Table(Name = "TBL_ENTIDADES_TABELA_PRECOS")]
    public class EntidadeTabelasPreco
    {
        /// <summary>
        /// CD_ID is a primary key without SkipOnInsert. An insert therefore writes the CodigoId the
        /// caller set, and a left-unset 0 is sent as 0.
        /// </summary>
        [Column(Name = "CD_ID", IsPrimaryKey = true)] public int CodigoId { get; set; }
        [Column(Name = "CD_ITEM")] public int CodigoItem { get; set; }
        [Column(Name = "CD_ENTIDADE")] public int Entidade { get; set; }
        [Column(Name = "CD_TABELA_PRECO")] public int TabelaPreco { get; set; }
        [Column(Name = "CD_USUARIO")] public int Usuario { get; set; }
        [Column(Name = "CD_USUARIOAT")] public int UsuarioAtualizou { get; set; }
        [Column(Name = "DT_CADASTRO")] public DateTime DataCadastro { get; set; }
        [Column(Name = "DT_ATUALIZACAO")] public DateTime DataAtualizacao { get; set; }
    }
}
