/*
 * Plain query result with no mapping attributes: a contract's code, producer, productive unit,
 * product and origin names, emission date and total value.
 */
using System;

namespace Mivorio.Empresarial.Entities.Cereais.Contratos.Consultas
{
    public class ContratoPendente
    {
        public Int32 Codigo { get; set; }
        public String Produtor { get; set; }
        public String UnidadeProdutiva { get; set; }
        public String Produto { get; set; }
        public String Origem { get; set; }
        public DateTime DataEmissao { get; set; }
        public Decimal ValorTotal { get; set; }
    }

}
