/*
 * Abstract base that gives every class deriving from it, TicketPesagem among them, three nullable
 * Int32 properties bound through LINQ to SQL Column attributes.
 */
using System;
using System.Data.Linq.Mapping;
using Mivorio.Empresarial.Entities.Cereais.Contratos;

namespace Mivorio.Empresarial.Entities.Cereais.Abstratas
{
	public abstract class MonsantoBase
	{
		[Column(Name = "NR_MONSANTO_SOJA")]
		public Int32? NumeroMonsantoSoja { get; set; }
		[Column(Name = "X_MONSANTO_RESULTADO_TESTE")]
		public Int32? NumeroMonsantoResultadoTeste { get; set; }
		[Column(Name = "CD_MONSANTO_OUTRO_RECEBEDOR")]
		public Int32? CodigoMonsantoOutroRecebedor { get; set; }
	}
}
