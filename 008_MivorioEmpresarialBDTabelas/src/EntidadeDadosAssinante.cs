/*
 * Maps TBL_ENTIDADE_DADOS_ASSINANTE to a linq2db entity that links an entidade code to subscriber
 * and contract data. It also holds terminal numbers, a state and a usage-type number.
 */
using System;
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas
{
    [Table(Name = "TBL_ENTIDADE_DADOS_ASSINANTE")]
    public class EntidadeDadosAssinante : TabelaBase
    {
        /// <summary>
        /// CD_ID is left out of the INSERT and serves as the key for updates and deletes.
        /// </summary>
        [Column(Name = "CD_ID", IsPrimaryKey = true, SkipOnInsert = true)]
        public int Codigo { get; set; }
        
        [Column(Name = "CD_ENTIDADE")]
        public int CodigoEntidade { get; set; }
        
        [Column(Name = "CD_ASSINANTE")]
        public string CodigoAssinante { get; set; }
        
        [Column(Name = "NR_CONTRATO")]
        public string NumeroContrato { get; set; }
        
        /// <summary>
        /// Both contract dates are non-nullable DateTime. An entity whose date was never set
        /// therefore carries default(DateTime), which is DateTime.MinValue, rather than null.
        /// </summary>
        [Column(Name = "DT_INICIO_CONTRATO")]
        public DateTime DataInicioContrato { get; set; }
        
        [Column(Name = "DT_FIM_CONTRATO")]
        public DateTime DataFimContrato { get; set; }
        
        [Column(Name = "NR_TERMINAL")]        
        public string NumeroTerminal { get; set; }
         
        [Column(Name = "NR_TERMINAL_ADICIONAL")]
        public string NumeroTerminalAdicional { get; set; }
        
        [Column(Name = "UF")]
        public string Estado { get; set; }
        
        [Column(Name = "NR_TIPO_UTILIZACAO")]
        public int NumeroTipoUtilizacao { get; set; }
    }
}
