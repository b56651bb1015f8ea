/*
 * Maps TBL_ORDEM_COMPRA_PERMISSAO_DEPARTAMENTO rows, each linking an order code with a company,
 * branch, authorizing user, group and sequence number; unlike the other mapped classes here it
 * does not derive from TabelaBase, and its long CD_ID is left to the database on insert.
 */
using LinqToDB.Mapping;
using System;

namespace Mivorio.Empresarial.BD.Tabelas.Compras
{
    [Table(Name = "TBL_ORDEM_COMPRA_PERMISSAO_DEPARTAMENTO")]
    public class OrdemCompraPermissaoDepartamento
    {
        [Column(Name = "CD_ID", IsPrimaryKey = true, SkipOnInsert = true)]
        public long CodigoId { get; set; }
        [Column(Name = "CD_EMPRESA")]
        public int CodigoEmpresa { get; set; }
        [Column(Name = "CD_FILIAL")]
        public int CodigoFilial { get; set; }
        [Column(Name = "CD_ORDEM_COMPRA")]
        public int CodigoOrdemCompra { get; set; }
        [Column(Name = "CD_USUARIO_AUTORIZACAO")]
        public int CodigoUsuarioAutorizacao { get; set; }
        [Column(Name = "CD_GRUPO_AUTORIZACAO")]
        public int CodigoGrupoAutorizacao { get; set; }
        [Column(Name = "CD_SEQUENCIA")]
        public int CodigoSequencia { get; set; }
        /// <summary>
        /// Non-nullable, so it holds DateTime.MinValue unless set before the insert.
        /// </summary>
        [Column(Name = "DT_CADASTRO")]
        public DateTime DataCadastro { get; set; }
    }
}
