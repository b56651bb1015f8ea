/*
 * Binds rows of TBL_EMPRESAS_FILIAIS_RECEITAS_CREA to a LINQ to SQL entity keyed by CD_RECEITA,
 * with one property per column and no behavior beyond the mappings.
 */
using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Dominio.Entidades
{
    [Table(Name = "TBL_EMPRESAS_FILIAIS_RECEITAS_CREA")]
    public class EmpresasFiliaisReceitasCrea
    {
        #region Entity

        /// <summary>
        /// As on Empresa, IsPrimaryKey without IsDbGenerated means the caller must supply cdReceita
        /// before an insert is submitted.
        /// </summary>
        [Column(Name = "CD_RECEITA", IsPrimaryKey = true)]
        public int cdReceita { get; set; }
        [Column(Name = "CD_FILIAL")]
        public int cdFilial { get; set; }
        [Column(Name = "CD_USUARIO")]
        public int cdUsuario { get; set; }
        [Column(Name = "CD_USUARIOAT")]
        public int cdUsuarioat { get; set; }
        [Column(Name = "DS_SERIE")]
        public string dsSerie { get; set; }
        [Column(Name = "DT_CADASTRO")]
        public DateTime dtCadastro { get; set; }
        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime dtAtualizacao { get; set; }
        [Column(Name = "NR_ART")]
        public string nrArt { get; set; }
        [Column(Name = "NR_ULTIMA_RECEITA")]
        public int nrUltimaReceita { get; set; }
        [Column(Name = "X_INATIVA")]
        public bool xInativa { get; set; }
        [Column(Name = "X_AGRUPA_PRODUTOS_CULTURA")]
        public bool xAgrupaProdutosCultura { get; set; }
        /// <summary>
        /// This counter is nullable, but cdUsuario and cdUsuarioat are plain ints, so a NULL in
        /// either of those columns throws when a row is read.
        /// </summary>
        [Column(Name = "NR_ULTIMA_RECEITA_BLOCO")]
        public Nullable<int> nrUltimaReceitaBloco { get; set; }

        #endregion
    }
}
