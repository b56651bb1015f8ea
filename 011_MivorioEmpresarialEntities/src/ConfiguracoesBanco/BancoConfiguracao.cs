/*
 * Maps two row shapes by column name: BancoConfiguracao takes Set Option and Value string pairs
 * under the dbcc useroptions mapping, and SpIdConfiguracoes, which has no Table attribute, takes
 * spid, login_time_compare and host.
 */
using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.ConfiguracoesBanco
{
    [Table(Name = "dbcc useroptions")]
    public class BancoConfiguracao
    {
        [Column(Name = "Set Option")]
        public string Configuracao { get; set; }

        [Column(Name = "Value")]
        public string Valor { get; set; }
    }

    public class SpIdConfiguracoes
    {
        [Column(Name = "spid")]
        public int Spid { get; set; }

        [Column(Name = "login_time_compare")]
        public DateTime DataLogin { get; set; }

        [Column(Name = "host")]
        public string Host { get; set; }
    }
}
