/*
 * LINQ to SQL mapping for rows of TBL_EMPRESAS_ECOMMERCE_LOG_ERROS: a record code and its parent
 * record code, the returned failure text, the e-commerce service type and the usual audit columns.
 */
using Mivorio.Empresarial.Entities.Ecommerce;

using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Log
{
    [Table(Name = "TBL_EMPRESAS_ECOMMERCE_LOG_ERROS")]
    public class LogEcommerce : IEntidadeBase
    {
        /// <summary>
        /// The primary key is a long, unlike the int keys of the other mapped entities in this
        /// library.
        /// </summary>
        [Column(Name = "CD_CODIGO", IsPrimaryKey = true)]
        public long Codigo { get; set; }

        [Column(Name = "CD_REGISTRO")]
        public int CodigoRegistro { get; set; }
        
        [Column(Name = "CD_REGISTRO_PAI")]
        public int CodigoRegistroPai { get; set; }

        [Column(Name = "DT_CADASTRO")]
        public DateTime Data{ get; set; }

        [Column(Name = "DS_RETORNO")]
        public string Falha { get; set; }

        /// <summary>
        /// Enum-typed column: the mapper converts between TipoServicoEcommerce and the value stored
        /// in NR_SERVICO.
        /// </summary>
        [Column(Name = "NR_SERVICO")]
        public TipoServicoEcommerce TipoServico { get; set; }

        [Column(Name = "DT_CADASTRO")]
        public System.DateTime DataCadastro { get; set; }

        [Column(Name = "DT_ATUALIZACAO")]
        public System.DateTime DataAtualizacao { get; set; }

        [Column(Name = "CD_USUARIO")]
        public int CodigoUsuario { get; set; }

        [Column(Name = "CD_USUARIOAT")]
        public int CodigoUsuarioAtualizou { get; set; }
    }
}
