/*
 * Replaces how the MAUI map handler maps pins on iOS. Each time Pins is mapped, it removes the
 * annotations it added earlier and rebuilds them from map.Pins. A QuaraVelMapPin loads its icon
 * asynchronously and becomes a CustomAnnotation; when its station is unavailable, the icon gets
 * the count drawn onto it and is cached. Other pins keep the annotation their own pin handler
 * made. ConnectHandler routes view creation to GetViewForAnnotations, which reuses or builds
 * native views and attaches a tap recognizer that raises the pin's info-window click. The image
 * cache and the last touched view are static, so all instances share them.
 */
using VelraTra.UserInterface.Views;
using CoreGraphics;
using CoreLocation;
using Foundation;
using MapKit;
using Microsoft.Maui.Controls.Maps;
using Microsoft.Maui.Maps;
using Microsoft.Maui.Maps.Handlers;
using Microsoft.Maui.Maps.Platform;
using Microsoft.Maui.Platform;
using System;
using System.Collections.Generic;
using System.Linq;
using UIKit;
using Map = Microsoft.Maui.Controls.Maps.Map;

namespace VelraTra;
/// <summary>
/// Due to maps being setup in MAUI and not being overridden
/// On-resume the sources of the map pins keep resetting.
/// This class is used to override that.
/// </summary>

public class QuaraVelMapHandler : MapHandler
{
	/// <summary>
	/// Serializes every read and write of _generatedImages in TextToImage.
	/// </summary>
	private static readonly object _imageLock = new();
	/// <summary>
	/// Badge images keyed by icon source and count text. Entries are never removed, so the cache
	/// grows by one for each distinct icon and count pair.
	/// </summary>
	private static readonly Dictionary<NSString, UIImage> _generatedImages = [];
	/// <summary>
	/// Written by ShouldReceiveTouch on every pin's tap recognizer and read by OnCalloutClicked, so
	/// it always holds the most recent touch on any pin.
	/// </summary>
	private static UIView _lastTouchedView;

	/// <summary>
	/// Built on the base Mapper, with only the Pins entry replaced, so every other map property
	/// keeps its usual mapping.
	/// </summary>
	public static readonly IPropertyMapper<IMap, IMapHandler> CustomMapper = new PropertyMapper<IMap, IMapHandler>(Mapper)
	{
		[nameof(Map.Pins)] = MapPins
	};

	/// <summary>
	/// Exactly the annotations this handler added, so MapPins can remove them before rebuilding.
	/// </summary>
	public List<IMKAnnotation> Markers { get; } = [];

	public QuaraVelMapHandler() : base(CustomMapper, CommandMapper)
	{
	}

	protected override void ConnectHandler(MauiMKMapView platformView)
	{
		base.ConnectHandler(platformView);
		// From here on, every annotation view on this map comes from GetViewForAnnotations.
		platformView.GetViewForAnnotation += GetViewForAnnotations;
	}

	private static void OnCalloutClicked(IMKAnnotation annotation)
	{
		var pin = GetPinForAnnotation(annotation);

		// A touch whose view is an MKAnnotationView ends here, so the click is raised only when
		// the touched view is of another type. Annotations that are not CustomAnnotation give a
		// null pin and raise nothing.
		if (_lastTouchedView is MKAnnotationView) return;

		pin?.SendInfoWindowClick();
	}

	private static MKAnnotationView GetViewForAnnotations(MKMapView mapView, IMKAnnotation annotation)
	{
		MKAnnotationView annotationView;

		// Reuse is keyed per pin Id, so each station gets back its own view. The image is set
		// again each time because a reused view may still hold an old one. The offset moves the
		// image 20 points up from the coordinate.
		if (annotation is CustomAnnotation customAnnotation)
		{
			annotationView = mapView.DequeueReusableAnnotation(customAnnotation.Identifier.ToString()) ?? new MKAnnotationView(annotation, customAnnotation.Identifier.ToString());
			annotationView.Annotation = annotation;
			annotationView.Image = customAnnotation.Image;
			annotationView.CanShowCallout = true;
			annotationView.CenterOffset = new CGPoint(0, -20);
		}
		else if (annotation is MKPointAnnotation)
		{
			// Plain point annotations share one reuse identifier and get a standard marker view.
			var reusableView = mapView.DequeueReusableAnnotation("defaultPin");
			annotationView = reusableView ?? (MKAnnotationView)new MKMarkerAnnotationView(annotation, "defaultPin");
			annotationView.CanShowCallout = true;
		}
		else
		{
			// Any other annotation gets a new MKUserLocationView with no reuse identifier.
			annotationView = new MKUserLocationView(annotation, null);
		}

		AttachGestureToPin(annotationView, annotation);

		return annotationView;
	}

	private static void AttachGestureToPin(MKAnnotationView mapPin, IMKAnnotation annotation)
	{
		// Clearing every existing recognizer means a reused view keeps exactly one tap recognizer,
		// bound to its current annotation rather than an earlier one.
		var recognizers = mapPin.GestureRecognizers;
		if (recognizers is not null)
			foreach (var recognizer in recognizers)
				mapPin.RemoveGestureRecognizer(recognizer);

		var singleTapRecognizer = new UITapGestureRecognizer((tap) =>
		{
			OnCalloutClicked(annotation);
		})
		{
			// This runs before the tap action, so _lastTouchedView already holds this touch's view
			// when OnCalloutClicked checks it. Returning true never blocks a touch.
			ShouldReceiveTouch = (gestureRecognizer, touch) =>
			{
				_lastTouchedView = touch.View;
				return true;
			}
		};
		mapPin.AddGestureRecognizer(singleTapRecognizer);
	}

	private static IMapPin GetPinForAnnotation(IMKAnnotation annotation)
	{
		if (annotation is CustomAnnotation customAnnotation) return customAnnotation.Pin;
		return null;
	}

	private static void MapPins(IMapHandler handler, IMap map)
	{
		if(handler is QuaraVelMapHandler mapHandler)
		{
			foreach (var marker in mapHandler.Markers)
			{
				mapHandler.PlatformView.RemoveAnnotation(marker);
			}
			mapHandler.Markers.Clear();
			// Pins are added back only when the map has an ItemsSource whose item count equals the
			// pin count. For example, with 10 items but only 7 pins so far, the map stays empty
			// until a later call sees 10 and 10. A map with no ItemsSource gets no pins here.
			if (map is Map { ItemsSource: not null } mauiMap && mauiMap.ItemsSource.Cast<object>().Count() == map.Pins.Count)
				mapHandler.AddPins(map.Pins);
		}
	}

	private void AddPins(IEnumerable<IMapPin> mapPins)
	{
		// Without a MauiContext no pin handler can be created, so nothing is added.
		if (MauiContext is null) return;

		foreach (var pin in mapPins)
		{
			// A pin whose handler or platform view doesn't match this pattern is skipped.
			if (pin.ToHandler(MauiContext) is IMapPinHandler { PlatformView: IMKAnnotation markerOption })
			{
				if (pin is QuaraVelMapPin cp)
				{
					// The annotation is added inside the load callback, so custom pins can appear
					// after this loop returns. They join Markers only once their image has loaded.
					cp.StationPinIcon.PinIconImgSrc.LoadImage(MauiContext, (result) => 
					{
						// Only an unavailable station with a loaded image gets its count drawn on.
						// Otherwise the plain image is used, or null if loading produced no value.
						var image = !(cp.StationAvailable) && result?.Value is not null ? TextToImage(new NSString(cp.StationCount), cp.StationPinIcon.PinIconImgSrc.ToString(), result.Value) : result?.Value;
						var annotation = new CustomAnnotation()
						{
							Identifier = cp.Id,
							Title = pin.Label,
							Subtitle = pin.Address,
							Coordinate = new CLLocationCoordinate2D(pin.Location.Latitude, pin.Location.Longitude),
							Image = image,
							Pin = cp
						};
						// The annotation made by the pin handler is swapped for this one, so
						// GetViewForAnnotations receives the image and the pin.
						markerOption = annotation;
						AddMarker(PlatformView, pin, Markers, markerOption);
					});
				}
				else
				{
					AddMarker(PlatformView, pin, Markers, markerOption);
				}
			}
		}
	}

	private static void AddMarker(MauiMKMapView map, IMapPin pin, List<IMKAnnotation> markers, IMKAnnotation annotation)
	{
		map.AddAnnotation(annotation);
		// MarkerId ties the MAUI pin to the native annotation actually added to the map.
		pin.MarkerId = annotation;
		markers.Add(annotation);
	}
	private static UIImage TextToImage(NSString text, string iconSource, UIImage? image)
    {
        lock (_imageLock)
        {
			// The key joins the icon source text and the count text, so each pair is drawn only
			// once.
			var cachingKey = (NSString)(iconSource + "_" + text);
			if (_generatedImages.TryGetValue(cachingKey, out var cachedImage)) return cachedImage;
			var scale = UIScreen.MainScreen.Scale;
			// The context matches the icon's size at screen scale, so the text is rendered at
			// device resolution.
			UIGraphics.BeginImageContextWithOptions(image.Size, false, scale);
			var textColor = UIColor.White;
			var textFont = UIFont.FromName("Avalon-Medium", 12);
			var paragraphStyle = new NSMutableParagraphStyle { Alignment = UITextAlignment.Center };
			var attributes = new NSDictionary(UIStringAttributeKey.Font, textFont, UIStringAttributeKey.ForegroundColor, textColor, UIStringAttributeKey.ParagraphStyle, paragraphStyle);
			var font = textFont.PointSize;
			// Vertical placement is derived from the width. For example, a 40-wide icon with a
			// 12-point font gives (40 - 12) / 2 * 0.9 = 12.6, so the text box starts at y 13.13,
			// is 12 high and spans the full width. The centered paragraph style handles horizontal
			// placement.
			var yOffset = ((image.Size.Width - font) / 2) * 0.9;
			var textRect = new CGRect(0.01, (double)yOffset + 0.53, (double)image.Size.Width, (double)font);
			image.Draw(new CGRect(0, 0, (double)image.Size.Width, (double)image.Size.Height));
			text.DrawString(textRect, new UIStringAttributes(attributes));

			var newImage = UIGraphics.GetImageFromCurrentImageContext();
			UIGraphics.EndImageContext();
			_generatedImages.TryAdd(cachingKey, newImage);
			return newImage;
        }
    }
}

public class CustomAnnotation : MKPointAnnotation
{
	public Guid Identifier { get; init; }
	public UIImage Image { get; init; }
	public required IMapPin Pin { get; init; }
}
