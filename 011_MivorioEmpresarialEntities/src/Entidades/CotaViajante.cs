/*
 * Maps one row of TBL_COTA_VIAJANTE to an object through LINQ to SQL attributes, with each
 * property bound to the column its Column attribute names.
 */
using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Entidades
{
    [Table(Name = "TBL_COTA_VIAJANTE")]
    public class CotaViajante
    {
        /// <summary>
        /// CD_ID is the only primary-key column, so LINQ to SQL identifies and updates a row by
        /// Codigo alone.
        /// </summary>
        [Column(Name = "CD_ID", IsPrimaryKey = true)]
        public int Codigo
        {
            get;
            set;
        }
        [Column(Name = "NR_CPF")]
        public string NumeroCpf
        {
            get;
            set;
        }
        /// <summary>
        /// Dates and user codes are nullable, so NULL in those columns loads as null; ValorSaldo
        /// and Quantidade are plain Decimal and have no such case.
        /// </summary>
        [Column(Name = "DT_CONSULTA")]
        public DateTime? DataConsulta
        {
            get;
            set;
        }
        [Column(Name = "DT_ULTIMA_VENDA")]
        public DateTime? DataUltimaVenda
        {
            get;
            set;
        }
        [Column(Name = "VL_SALDO_COTA")]
        public Decimal ValorSaldo
        {
            get;
            set;
        }
        [Column(Name = "NR_QUANTIDADE")]
        public Decimal Quantidade
        {
            get;
            set;
        }
        [Column(Name = "CD_USUARIO")]
        public int? CodigoUsuario
        {
            get;
            set;
        }
        [Column(Name = "CD_USUARIOAT")]
        public int? CodigoUsuarioAtualizacao
        {
            get;
            set;
        }
        [Column(Name = "DT_CADASTRO")]
        public DateTime? DataCadastro
        {
            get;
            set;
        }
        [Column(Name = "DT_CADASTROAT")]
        public DateTime? DataAtualizacao
        {
            get;
            set;
        }
    }
}
