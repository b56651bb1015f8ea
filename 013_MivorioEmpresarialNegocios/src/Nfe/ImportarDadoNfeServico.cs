/*
 * Fetches NF-e XML records for one branch from the Zen integration API and parses each into an
 * XDocument. The constructor loads the branch (Filial) with its Entidades, then builds the
 * integrator from that branch's URL. RetornarListaRegistrosXmlZen checks the configuration and
 * calls BuscarXmlsApiZen, which queries through ConsultarRegistrosXml and unwraps the result; then
 * it parses every XML string. Errors surface as exceptions, except missing configuration, which
 * shows a warning dialog and returns null.
 */
using IntegradorApiZen.Contracts.NotificationHandle;
using IntegradorApiZen.Entities.NotificationHandle;
using IntegradorApiZen.Entities.Q_Drive.ConsultaNfeRegistroXml;
using LinqToDB;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;

namespace Mivorio.Empresarial.Negocios.Nfe
{
    public class ImportarDadoNfeServico
    {
        private readonly IntegradorApiZen.IntegradorApiZenLoad _integradorZen;

        private readonly BancoContextoBase _contexto;
        private readonly int _codigoFilial;
        private readonly int _codigoEmpresa;
        private readonly Filial _configuracoesEmpresa;

        public ImportarDadoNfeServico(BancoContexto contexto, int codigoFilial, int codigoEmpresa)
        {
            _contexto = contexto;
            _codigoFilial = codigoFilial;
            _codigoEmpresa = codigoEmpresa;
            // The branch must be loaded before the integrator is built, because the integrator
            // takes its URL from it; if no branch matches, the integrator receives null.
            _configuracoesEmpresa = ObterConfiguracoesEmpresa();
            _integradorZen = new IntegradorApiZen.IntegradorApiZenLoad(_configuracoesEmpresa?.DescricaoUrlIntegracaoZen);
        }

        public List<XDocument> RetornarListaRegistrosXmlZen(DateTime dataInicial, DateTime dataFinal)
        {
            // Missing configuration returns null instead of throwing, so callers must handle a
            // null list as well as exceptions.
            if (_configuracoesEmpresa == null || string.IsNullOrWhiteSpace(_configuracoesEmpresa.Entidades.NumeroCPFCNPJ) || string.IsNullOrWhiteSpace(_configuracoesEmpresa.DescricaoUrlIntegracaoZen))
            {
                MessageBox.Show("Não foi possível realizar a pesquisa!" + Environment.NewLine + "É necessário definir a URL de pesquisa em: Gerenciador de Empresas > Cadastro de Filiais", "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return null;
            }

            var listaconteudoXML = BuscarXmlsApiZen(_configuracoesEmpresa.Entidades.NumeroCPFCNPJ, dataInicial, dataFinal);

            List<XDocument> xmlNFe = new List<XDocument>();

            // A single unparsable XML aborts the whole call; the new exception keeps only the
            // parser's message.
            foreach (string xmlString in listaconteudoXML.Select(x => x.Xml))
            {
                try
                {
                    xmlNFe.Add(XDocument.Parse(xmlString));
                }
                catch (Exception e)
                {
                    throw new Exception("Erro ao analisar XML: " + e.Message);
                }
            }

            return xmlNFe;
        }

        private List<Registro> BuscarXmlsApiZen(string cnpj, DateTime dataInicial, DateTime dataFinal)
        {
            var resultado = ConsultarRegistrosXml(dataInicial, dataFinal, cnpj);

            // Even on success, a null or empty list is raised as an error.
            if (resultado.ExistingValue)
            {
                // The notification's value is cast to the concrete list type; any
                // other payload type throws InvalidCastException here.
                var listaRegistros = (List<Registro>)resultado.Value;

                if (listaRegistros == null || listaRegistros.Count == 0)
                {
                    throw new Exception("Não foi encontrado registros.");
                }

                return listaRegistros;
            }

            // Notifications are joined as "Key - Value" pairs, so two entries read "A - x, B - y".
            throw new Exception(string.Join(", ", resultado.Notifications.Select(x => x.Key + " - " + x.Value)));
        }

        private Filial ObterConfiguracoesEmpresa()
        {
            // LoadWith loads Entidades in the same query; FirstOrDefault yields null when no
            // branch matches both codes.
            return _contexto.BuscarTodosRegistros<Filial>(x => x.CodigoEmpresa == _codigoEmpresa && x.Codigo == _codigoFilial)
                .LoadWith(x => x.Entidades)
                .FirstOrDefault();
        }

        private INotificationHandle ConsultarRegistrosXml(DateTime dataInicial, DateTime dataFinal, string cnpj)
        {
            return _integradorZen.ConsultaNfeRegistroXml(dataInicial, dataFinal, cnpj);
        }
    }
}
