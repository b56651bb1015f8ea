/*
 * An abstract base whose four NotNull audit columns are inherited by each class deriving from it,
 * so each of their tables must have these columns.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Mivorio.Empresarial.BD.Tabelas
{
    public abstract class TabelaBase
    {
        [LinqToDB.Mapping.Column(Name = "CD_USUARIO"), LinqToDB.Mapping.NotNull()]
        public int CodigoUsuario { get; set; }
        [LinqToDB.Mapping.Column(Name = "CD_USUARIOAT"), LinqToDB.Mapping.NotNull()]
        public int CodigoUsuarioAtualizou { get; set; }
        [LinqToDB.Mapping.Column(Name = "DT_CADASTRO"), LinqToDB.Mapping.NotNull()]
        public DateTime DataCadastro { get; set; }
        [LinqToDB.Mapping.Column(Name = "DT_ATUALIZACAO"), LinqToDB.Mapping.NotNull()]
        public DateTime DataAtualizacao { get; set; }
        /// <summary>
        /// Selecionar is skipped on insert, update and entity fetch, so it exists only in memory
        /// and is false on every loaded row.
        /// </summary>
        [LinqToDB.Mapping.Column(SkipOnInsert = true, SkipOnUpdate = true, SkipOnEntityFetch = true)]
        public bool Selecionar { get; set; } = false;
    }
}
