using Interface_TRIMBLE;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Interface_TRIMBLE.Tests
{
    /// <summary>
    /// Reaches the program's private members, runs code inside a message loop and closes the
    /// message boxes that it shows.
    /// </summary>
    internal static class Apoio
    {
        internal static string CartaoExemplo => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "card");

        /// <summary>
        /// A new empty folder, made the data folder that the program writes into.
        /// </summary>
        internal static string NovaPastaDados()
        {
            string pasta = NovaPasta();
            Utils._DadosPath = LEITURA._pathExport = pasta;
            return pasta;
        }

        internal static string NovaPasta()
        {
            string pasta = Path.Combine(Path.GetTempPath(), "trb-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(pasta);
            return pasta;
        }

        internal static object Invoca(object alvo, string metodo, params object[] args)
        {
            try
            {
                return alvo.GetType().GetMethod(metodo, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(alvo, args);
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
        }

        internal static T Campo<T>(object alvo, string nome)
        {
            return (T)alvo.GetType().GetField(nome, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(alvo);
        }

        internal static string Status(string pasta)
        {
            return File.ReadAllText(Path.Combine(pasta, "status.TXT"));
        }

        /// <summary>
        /// Runs the action inside the form's message loop, once the form is shown.
        /// </summary>
        internal static void NoLaco(Form form, Action acao)
        {
            form.Shown += (s, e) => form.BeginInvoke(acao);
            Application.Run(form);
        }

        /// <summary>
        /// Runs the action while a timer closes every message box that it shows; answers the
        /// texts of those boxes.
        /// </summary>
        internal static List<string> FechaMensagens(Action acao)
        {
            List<string> textos = new List<string>();
            Timer timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(x => x.GetType().Name.Contains("MessageBox")).ToList())
                {
                    textos.AddRange(f.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic).Where(x => x.FieldType == typeof(string)).Select(x => (string)x.GetValue(f)));
                    f.Close();
                }
            };
            timer.Start();
            try
            {
                acao();
            }
            finally
            {
                timer.Dispose();
            }
            return textos;
        }

        /// <summary>
        /// LEITURA with the card of the folder read into its tree, as the folder button does.
        /// </summary>
        internal static LEITURA LeCartao(string pasta)
        {
            LEITURA leitura = new LEITURA();
            leitura.Show();
            leitura._folder = pasta;
            Invoca(leitura, "InstanciaCartao");
            return leitura;
        }

        internal static TreeNode No(LEITURA leitura, params string[] caminho)
        {
            TreeNodeCollection nos = Campo<TreeView>(leitura, "tree").Nodes;
            TreeNode no = null;
            foreach (string texto in caminho)
            {
                no = nos.Cast<TreeNode>().First(x => x.Text.StartsWith(texto));
                nos = no.Nodes;
            }
            return no;
        }
    }
}
