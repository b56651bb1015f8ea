/*
 * Maps SEL_ENDERECO_CIDADES to a LINQ to SQL entity for reading city rows. Every property is bound
 * by name to one column.
 */
using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Dominio.Entidades
{
    /// <summary>
    /// No property is marked IsPrimaryKey. The DataContext therefore cannot insert, update or
    /// delete through this type, nor track its rows by identity, and the type serves queries only.
    /// </summary>
    [Table(Name = "SEL_ENDERECO_CIDADES")]
    public class EnderecoCidades
    {
        #region Entity

        [Column(Name = "CD_CIDADE")]
        public int cdCidade { get; set; }
        [Column(Name = "CD_ESTADO")]
        public int cdEstado { get; set; }
        [Column(Name = "CD_RAIS")]
        public int cdRais { get; set; }
        [Column(Name = "DS_CIDADE")]
        public string dsCidade { get; set; }
        [Column(Name = "DS_UF")]
        public string dsUf { get; set; }
        [Column(Name = "NR_CEP")]
        public string nrCep { get; set; }
        [Column(Name = "DS_LOGIN")]
        public string dsLogin { get; set; }
        [Column(Name = "DS_LOGINAT")]
        public string dsLoginat { get; set; }
        [Column(Name = "DT_CADASTRO")]
        public DateTime dtCadastro { get; set; }
        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime dtAtualizacao { get; set; }
        [Column(Name = "DS_ESTADO")]
        public string dsEstado { get; set; }
        [Column(Name = "CD_USUARIO")]
        public int cdUsuario { get; set; }
        [Column(Name = "CD_USUARIOAT")]
        public int cdUsuarioat { get; set; }
        [Column(Name = "X_ESTRANGEIRA")]
        public bool xEstrangeira { get; set; }
        [Column(Name = "CD_ANP")]
        public Nullable<int> cdAnp { get; set; }
        [Column(Name = "DS_CODIGO_NFSE")]
        public string dsCodigoNfse { get; set; }
        [Column(Name = "DS_CODIGO_TRIBUTACAO_NFSE")]
        public string dsCodigoTributacaoNfse { get; set; }
        /// <summary>
        /// This is a non-nullable decimal, so a NULL in AL_ISS makes materialization throw, unlike
        /// CD_ANP above, which maps to a nullable int.
        /// </summary>
        [Column(Name = "AL_ISS")]
        public decimal alIss { get; set; }
        [Column(Name = "NR_CPFCNPJ_PREFEITURA")]
        public string nrCpfcnpjPrefeitura { get; set; }
        [Column(Name = "DS_OBS")]
        public string dsObs { get; set; }
        /// <summary>
        /// This is the last mapped column. A new column needs both a property and a Column
        /// attribute naming it, or LINQ to SQL ignores the property.
        /// </summary>
        [Column(Name = "CD_MODULO_NFSE_IMPORTACAO")]
        public int cdModuloNfseImportacao { get; set; }

        #endregion
    }
}
