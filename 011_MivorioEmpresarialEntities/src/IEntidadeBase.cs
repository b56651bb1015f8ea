/*
 * Audit fields shared by entities: the user who created the record, the user who last updated it,
 * and the creation and update dates, each tagged with its LINQ to SQL column name.
 */
using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities
{
    public interface IEntidadeBase
    {
        [Column(Name="CD_USUARIO")]
        int CodigoUsuario { get; set; }
        [Column(Name="CD_USUARIOAT")]
        int CodigoUsuarioAtualizou { get; set; }
        [Column(Name="DT_CADASTRO")]
        DateTime DataCadastro { get; set; }
        [Column(Name="DT_ATUALIZACAO")]
        DateTime DataAtualizacao{ get; set; }
    }
}
