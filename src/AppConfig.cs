/*
 * Holds application configuration values as public settable properties on a Serializable class:
 * app name, assorted URLs, store links, support contacts, product identifiers and a waitingReview
 * flag.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Xml.Serialization;

[Serializable]
public class AppConfig
{
    public string appName { get; set; }
    public string avatarUrl { get; set; }
    public string flagUrl { get; set; }
    public string emojiUrl { get; set; }
    public string fbPageUrl { get; set; }
    public string supportEmail { get; set; }
    public string supportPhone { get; set; }
    public string termUrl { get; set; }
    public string aboutUrl { get; set; }
    public string androidStore { get; set; }
    public string iosStore { get; set; }
    public string inAppUrl { get; set; }
    public string ruleUrl { get; set; }
    public string guildTelecomUrl { get; set; }
    public string bundleUrl { get; set; }
    /// <summary>
    /// Has no initializer, so productIds stays null until something assigns it.
    /// </summary>
    public List<string> productIds { get; set; }
    public bool waitingReview { get; set; }

   
}
